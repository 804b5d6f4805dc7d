/*
 * Sets the main camera's aspect or viewport from a chosen mode and a target pixel ratio. Start
 * applies it once, and the ChangeCamera overloads store new values and apply them again.
 */
using UnityEngine;

public class CameraHorizontalFOV : MonoBehaviour {
		public enum Mode {KEEP_VERTICAL_FOV, STRETCH_HORIZONTAL, KEEP_ASPECT_RATIO}
		public Mode m_mode;

		[Header("Aspect Ratio for STRETCH_HORIZONTAL and KEEP_ASPECT_RATIO mode")]
		public int m_horizontalPixels = 16;
		public int m_verticalPixels = 9;

		// Use this for initialization
		void Start () {
				RefreshCamera();
		}

		public void RefreshCamera() {
				switch(m_mode) {
						case Mode.STRETCH_HORIZONTAL: {
								// Forces the target ratio whatever the screen shape, so the image
								// stretches to fill it.
								Camera.main.aspect = (m_horizontalPixels*1.0f)/(m_verticalPixels*1.0f);
								break;
						}
						case Mode.KEEP_ASPECT_RATIO: {
								// Example: a 1920x1080 screen with a 4:3 target gives 1.78 > 1.33,
								// so border = 1920 - 1080*4/3 = 480, leaving a 1440-wide centered
								// viewport with 240-pixel side bars.
								if (Screen.width*1.0f/Screen.height>((m_horizontalPixels*1.0f)/(m_verticalPixels*1.0f))) {
										float borderSize = Screen.width - ((Screen.height*m_horizontalPixels*1.0f)/(m_verticalPixels*1.0f));
										Camera.main.pixelRect = new Rect(borderSize/2.0f, 0.0f, Screen.width - borderSize, Screen.height);
								} else {
										// A screen narrower than the target gets the bars above
										// and below instead, split evenly.
										float borderSize = Screen.height - ((Screen.width*m_verticalPixels*1.0f)/(m_horizontalPixels*1.0f));
										Camera.main.pixelRect = new Rect(0.0f, borderSize/2.0f, Screen.width, Screen.height - borderSize);
								}
								break;
						}
						case Mode.KEEP_VERTICAL_FOV: {
								 Camera.main.ResetAspect();
								 break;
						}
						// Any other enum value falls back to KEEP_VERTICAL_FOV and applies it.
						default: {
								m_mode = Mode.KEEP_VERTICAL_FOV;
								RefreshCamera();
								break;
						}
				}
		}

		public void ChangeCamera(Mode mode) {
				m_mode = mode;
				RefreshCamera();
		}

		public void ChangeCamera(Mode mode, int horizontalPixels, int verticalPixels) {
				m_mode = mode;
				m_horizontalPixels = horizontalPixels;
				m_verticalPixels = verticalPixels;
				RefreshCamera();
		}
}
