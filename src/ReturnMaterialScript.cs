/*
 * Holds a material and three light objects set in the Inspector, and returns them through getters.
 */
using UnityEngine;

public class ReturnMaterialScript : MonoBehaviour {

    public Material m_material;

    public GameObject m_redLight, m_yellowLight, m_whiteLight;

    public Material GetMaterial()
    {
        return m_material;
    }

    public GameObject GetRedLight()
    {
        return m_redLight;
    }

    public GameObject GetYellowLight()
    {
        return m_yellowLight;
    }

    public GameObject GetWhiteLight()
    {
        return m_whiteLight;
    }

}
