/*
 * Makes this effect follow a ball set by Init: each frame the effect is shown only while the ball
 * renders, and it is placed at DummyFire's x and z and at the ball's y plus a Blackboard offset.
 */
using UnityEngine;

public class FireBall : MonoBehaviour {

    private GameObject m_ball;
    private GameObject m_dummyFire;
        
	
	public void Init(GameObject ballHighDetail)
	{
		m_ball = ballHighDetail;
		m_dummyFire = m_ball.transform.FindChild("DummyFire").gameObject;
	}
	
	// Update is called once per frame
	void Update ()
	{
		// Nothing happens until Init has been called.
		if(!m_ball) return;
		
		if(m_ball.renderer.enabled)
			renderer.enabled = true;
		else
			renderer.enabled = false;
		
		gameObject.transform.position = 
			new Vector3(m_dummyFire.transform.position.x,m_ball.transform.position.y + Blackboard.fireBallPos.y,m_dummyFire.transform.position.z);
			
	}
}
