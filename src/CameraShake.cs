/*
 * Shakes the object named "Main Camera" for a set number of seconds. Each frame it offsets the
 * camera's local position by a random amount on x and z within ±m_intensity around a base
 * position. If something else has moved the camera since the last frame, that new position becomes
 * the base, so an animated camera keeps its motion.
 */
using UnityEngine;

public class CameraShake : MonoBehaviour 
{
	float m_time;
	float m_curTime;

    public float m_intensity = 0.08f;

	GameObject m_mainCamera;

	Vector3 m_initCameraPos;

    Vector3 m_lastCamPos;

    bool m_alive;


    public void Init(float time, float intensity)
	{
        m_mainCamera = GameObject.Find("Main Camera");
        m_initCameraPos = m_mainCamera.transform.localPosition;
        m_lastCamPos = m_mainCamera.transform.position;
        // Countdown in seconds; the shake stops on the first frame after it drops below 0.
        m_curTime = time;
        m_intensity = intensity;
        m_alive = true;
    }
	
	void Update () 
	{
        if (!m_alive) return;

        if (m_curTime < 0f) 
		{
			m_alive = false;
			m_mainCamera.transform.localPosition = m_initCameraPos;
			return;
		}

        m_curTime -= Time.deltaTime;

        Vector3 shakePos;
        shakePos = new Vector3();
        shakePos.x = Random.Range(m_intensity * -1f, m_intensity);
        shakePos.z = Random.Range(m_intensity * -1f, m_intensity);

        // A position that differs from what was written last frame means another script or
        // animation moved the camera.
        if (m_lastCamPos != m_mainCamera.transform.localPosition)
        {
            //SI A PESAR DE TODO CAMBIA DE POSICION SIGNIFICA QUE LA CAMARA NO ES ESTATICA Y PUEDE QUE TENGA UNA ANIMACION
            m_initCameraPos = m_mainCamera.transform.localPosition;
        }

        m_mainCamera.transform.localPosition = m_initCameraPos + shakePos;

        m_lastCamPos = m_mainCamera.transform.localPosition;
    }
}
