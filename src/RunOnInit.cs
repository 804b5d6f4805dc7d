/*
 * At startup it gives Global the audio objects and keeps the music source's object alive across
 * scene loads. It then loads player data, pre-caches ads at three Chartboost locations and passes
 * the analytics object to Global.
 */
using UnityEngine;
using UnityEngine.Audio;
using ChartboostSDK;

public class RunOnInit : MonoBehaviour {
		public AudioMixer m_audioMixer;
		public AudioSource m_musicSource;

		public GoogleAnalyticsV4 m_googleAnalytics;

		// Use this for initialization
		void Awake () {
				Global.SetAudio(m_audioMixer, m_musicSource);
				DontDestroyOnLoad(m_musicSource);
				Global.LoadPlayerData();

				Chartboost.cacheInterstitial(CBLocation.Video);
				Chartboost.cacheInterstitial(CBLocation.Default);
				Chartboost.cacheInterstitial(CBLocation.Rewarded);

				Global.SetGA(m_googleAnalytics);
		}
}
