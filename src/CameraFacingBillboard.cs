/*
 * Turns this object every frame to face the MainCamera-tagged camera, looking it up each frame.
 */
using UnityEngine;

public class CameraFacingBillboard : MonoBehaviour
{
    public Camera m_Camera;
    void Start()
    {

    }
    void Update()
    {
        m_Camera = GameObject.FindWithTag("MainCamera").GetComponent<Camera>();
        transform.LookAt(m_Camera.transform.position, Vector3.up);
    }
}
