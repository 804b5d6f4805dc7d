/*
 * Fires Animator triggers from a list one at a time, waiting a random time between the min and max
 * before each one. The next trigger is picked either at random or in list order.
 */
using UnityEngine;

public class RandomTimeTriggerAnimation : MonoBehaviour {

		public string[] m_triggerNames;

		public float m_minTime;
		public float m_maxTime;

		public bool m_randomOrder;

		private Animator m_animator;

		private float m_fElapsedTime = 0.0f;
		private float m_fWaitTime;

		/// <summary>
		/// Starting at -1 makes the first pick in list order index 0.
		/// </summary>
		private int m_iCurrentAnimation = -1;

		// Use this for initialization
		void Start () {
				m_animator = GetComponent<Animator>();

				SetNextAnimation();
		}
		
		// Update is called once per frame
		void Update () {
				m_fElapsedTime += Time.deltaTime;

				if (m_fElapsedTime>=m_fWaitTime) {
						m_animator.SetTrigger(m_triggerNames[m_iCurrentAnimation]);
						SetNextAnimation();
				}
		}

		private void SetNextAnimation() {
				if (m_randomOrder) {
						// The int form of Random.Range excludes the upper bound, so the index
						// stays within the array, and repeats can happen.
						m_iCurrentAnimation = Random.Range(0, m_triggerNames.Length);
				} else {
						m_iCurrentAnimation = (m_iCurrentAnimation + 1)%m_triggerNames.Length;
				}

				m_fElapsedTime = 0.0f;
				m_fWaitTime = Random.Range(m_minTime, m_maxTime);  
		}
}
