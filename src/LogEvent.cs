/*
 * Sends an analytics event through Global.LogEventGA from the four inspector-set fields each time
 * Log is called.
 */
using UnityEngine;

public class LogEvent : MonoBehaviour {
    public string m_nameCategory = string.Empty;
    public string m_nameAction = string.Empty;
    public string m_nameLabel = string.Empty;
    public long m_value;

    public void Log() {
				Global.LogEventGA(m_nameCategory, m_nameAction, m_nameLabel, m_value);
		}
}
