// Stand-in for the Google Analytics plug-in: a component that prints each hit as a line instead
// of sending it.
using UnityEngine;

public class GoogleAnalyticsV4 : MonoBehaviour {

  public void LogScreen(string sTitle) {
    Debug.Log("Analytics screen: " + sTitle);
  }

  public void LogEvent(string sCategory, string sAction, string sLabel, long lValue) {
    Debug.Log("Analytics event: " + sCategory + "/" + sAction + "/" + sLabel + "/" + lValue);
  }
}
