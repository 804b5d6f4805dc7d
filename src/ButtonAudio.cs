/*
 * Flips the global music state on each press and swaps the attached Image between the on and off
 * sprites to match it.
 */
using UnityEngine;
using UnityEngine.UI;

public class ButtonAudio : MonoBehaviour {
		public Sprite m_spriteOn;
		public Sprite m_spriteOff;

		private Image m_image;

		// Use this for initialization
		void Start () {
				// The Image is cached here for SetSprite, so Start must run before Switch is
				// called.
				m_image = GetComponent<Image>();
				SetSprite();
		}

		public void Switch() {
				Global.SetMusicState(!Global.GetMusicState());

				SetSprite();
		}

		private void SetSprite() {
				if (Global.GetMusicState()) {
						m_image.sprite = m_spriteOn;
				} else {
						m_image.sprite = m_spriteOff;
				}
		}
}
