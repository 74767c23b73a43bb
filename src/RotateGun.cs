/*
 * Spins the gun around the world up axis each frame while it is active, driven by horizontal
 * swipes from EasyTouch. activeGun subscribes the swipe handlers and turns rotation on. disableGun
 * clears the speed, restores the rotation saved in Start and unsubscribes. During a swipe, each
 * frame turns by the change in finger x since the last frame, times speed. After release, that
 * speed decays and a steady 0.5 is added.
 */
using UnityEngine;

public class RotateGun : MonoBehaviour {

	//用來做慣性的暫存
	private float tempSpeed;

	private bool isActive;
	//設定旋轉的速度
	private float speed = 1f;
	
	private TweenPosition[] twPosion;

	private Transform m_transform;

	private Vector3 oldRotate;

	//是否有碰觸到螢幕
	private bool isSwipeed;
	//一個取出手指的Position變數
	private float m_AxisPos ;
	
	private bool RoationOnly = true;
	
	//判斷平飄移到舊一個對移做初始化
	private float m_AxisPos_2 = -1;
	
	// Use this for initialization
	void Start () {
				
		m_transform = transform;
		oldRotate = new Vector3(m_transform.eulerAngles.x , m_transform.eulerAngles.y , m_transform.eulerAngles.z);
	
	}
	
	private void OnDestroy(){
		UnsubscribeEvent();
	}
	
	private void  subscribeEvent(){
		EasyTouch.On_Swipe += On_Swipe;
		EasyTouch.On_SwipeStart += On_SwipeStart;
		EasyTouch.On_SwipeEnd+=On_SwipeEnd;
	}
	private void UnsubscribeEvent(){
		
		EasyTouch.On_Swipe -= On_Swipe;
		EasyTouch.On_SwipeStart-= On_SwipeStart;
		EasyTouch.On_SwipeEnd-= On_SwipeEnd;
	}
	
	private void On_Swipe(Gesture gesture){		
		m_AxisPos = gesture.position.x;
		if(isSwipeed){
			isSwipeed = false ;
			// On the first move of a new swipe, the previous x is set to the current x, so the
			// swipe starts with no turn instead of a jump from where the last swipe ended.
			m_AxisPos_2 = m_AxisPos;
		}
	}
	private void On_SwipeStart(Gesture gesture){
		RoationOnly = false;
		isSwipeed = true;
	}
	private void On_SwipeEnd(Gesture gesture){
		RoationOnly = true;
	}
	
	// Update is called once per frame
	void Update () {

		Roation();
	}
	
	public float getAnglesY(){
		return this.gameObject.transform.eulerAngles.y;
	}
	
	private void Roation(){
		if(!isActive)
			return ;
		
		m_transform.Rotate(Vector3.up*getRigid() , Space.World);
		
	}	

	private float getRigid(){
		
		if(!isActive)
			return 0 ;
		
		float tempVal = 0;
		
		if(!RoationOnly){

			// The value -1 means no previous x has been recorded yet.
			if(m_AxisPos_2 == -1){
				m_AxisPos_2 = m_AxisPos;			
			}
			
			tempSpeed = (m_AxisPos_2 - m_AxisPos)*speed;	
		
			m_AxisPos_2 = m_AxisPos;
			
		}else{
			
			if(Mathf.Abs(tempSpeed)>0.3f){
				// Each frame keeps nine tenths of the speed, for example 10 becomes 9, then 8.1.
				// Once it is at or below 0.3, it snaps to zero.
				tempSpeed = tempSpeed - (tempSpeed*0.1f);
			}else{
				tempSpeed = 0;
			}
			tempVal = 0.5f;
		}
		
		return tempSpeed + tempVal ;
	}

	
	/// <summary>
	/// Calling this twice still leaves one copy of each handler subscribed.
	/// </summary>
	public void activeGun(){		
		isActive = true;		
		UnsubscribeEvent();
		subscribeEvent();
	}
	
	public void disableGun(){	
		tempSpeed = 0f;		
		// A direct move may switch the gun off before Start, so Start saves the rotation first.
		if(m_transform == null)
			Start();

		m_transform.eulerAngles = oldRotate;
	
		isActive = false;
		
		UnsubscribeEvent();
	}

	public void round(){
		tempSpeed = 50;
	}
	
	

}
