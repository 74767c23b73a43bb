/*
 * Moves a gun to a new parent using its TweenPosition components, picking one by its tweenGroup
 * number, then tells the RotateGun on the same object to switch on or off. The setup fetches the
 * tweens and RotateGun once and disables every tween. Start and doLeft also rewind the group 0
 * tweens. Each public method runs this setup first if Start has not run yet. doLeft and doRight
 * play the first matching tween and switch the gun in its finish callback. doLeftDirect and
 * doRightDirect jump straight to that tween's to position and switch the gun at once. With no
 * matching group, nothing moves and the parent stays.
 */
using UnityEngine;

public class MoveGun  : MonoBehaviour {

	private TweenPosition[] twPosion;
	public Transform m_transform;

	private RotateGun rotateGun;
	private bool m_isInit; //判斷有沒有初始化

	// Use this for initialization
	void Start () {
	
		if(!m_isInit){

			m_transform = transform;
			
			rotateGun = GetComponent<RotateGun>();

			twPosion = GetComponents<TweenPosition>();
			for(int i =  0 ; i < twPosion.Length ; i++){	
			
				if(twPosion[i].tweenGroup==0){
					twPosion[i].ResetToBeginning();
				}
				twPosion[i].enabled = false;
			}
			
			m_isInit = true;

		}

	}
	//設定移動槍的來回
	public void doLeft(int group ,Transform parent ,bool activeOrDis){
		bool _isPlay = false;
		
		if(!m_isInit){
			
			m_transform = transform;
			
			rotateGun = GetComponent<RotateGun>();
			
			twPosion = GetComponents<TweenPosition>();
			
			for(int i =  0 ; i < twPosion.Length ; i++){	
				
				if(twPosion[i].tweenGroup==0)		{
					twPosion[i].ResetToBeginning();					
				}
				twPosion[i].enabled = false;
			}
			
			m_isInit = true;
		}
		
		
		
		// Only the first tween whose group matches is used, because of the break. It is reset
		// before Play so it starts over even if it has run before.
		for(int i =  0 ; i < twPosion.Length ; i++){	
			
			if(twPosion[i].tweenGroup==group){
				twPosion[i].enabled = true;
				twPosion[i].ResetToBeginning();
				twPosion[i].Play(true);
				if (activeOrDis)
					twPosion[i].SetOnFinished(rotateGun.activeGun);
				else
					twPosion[i].SetOnFinished(rotateGun.disableGun);
				
				_isPlay = true;
				break;
			}
		}
		
		if(_isPlay){
			
			// The parent changes as soon as the tween starts, not when it finishes.
			m_transform.parent = parent;
		}
	}
	public void doLeftDirect(int group ,Transform parent ,bool activeOrDis){
		bool _isPlay = false;
		
		if(!m_isInit){
			
			m_transform = transform;
			
			rotateGun = GetComponent<RotateGun>();
			
			twPosion = GetComponents<TweenPosition>();
			
			for(int i =  0 ; i < twPosion.Length ; i++){	
				
				twPosion[i].enabled = false;
			}
			
			m_isInit = true;
		}
		// If no tween matches, endV stays at zero but is never applied, because _isPlay stays
		// false.
		Vector3 endV = new Vector3(0,0,0);
		
		for(int i =  0 ; i < twPosion.Length ; i++){	
			
			if(twPosion[i].tweenGroup==group){
				
				endV = twPosion[i].to;
				_isPlay = true;
				break;
			}
		}
		if(_isPlay){		

			for(int i =  0 ; i < twPosion.Length ; i++){	
				twPosion[i].enabled = false;
			}
			
			m_transform.parent = parent;		
			// This is set after reparenting, so the end point is taken relative to the new parent.
			transform.localPosition = endV;
			if (activeOrDis)
				rotateGun.activeGun();
			else
				rotateGun.disableGun();
		}
	}

	//設定移動槍的來回
	public void doRight(int group ,Transform parent ,bool activeOrDis){
		bool _isPlay = false;
		
		// Start runs only while m_isInit is false, so after the first call this does nothing.
		Start();
		for(int i =  0 ; i < twPosion.Length ; i++){	
			
			if(twPosion[i].tweenGroup==group){
				twPosion[i].enabled= true;
				twPosion[i].ResetToBeginning();
				twPosion[i].Play(true);
				if (activeOrDis)
					twPosion[i].SetOnFinished(rotateGun.activeGun);
				else
					twPosion[i].SetOnFinished(rotateGun.disableGun);
				
				_isPlay = true;
				break;
			}
		}
		
		if(_isPlay){
			
			m_transform.parent = parent;
		}
	}
	public void doRightDirect(int group ,Transform parent ,bool activeOrDis){
		bool _isPlay = false;
		
		if(!m_isInit){
			
			m_transform = transform;
			
			rotateGun = GetComponent<RotateGun>();
			
			twPosion = GetComponents<TweenPosition>();
			
			for(int i =  0 ; i < twPosion.Length ; i++){	
				
				twPosion[i].enabled = false;
			}
			
			m_isInit = true;
		}
		Vector3 endV = new Vector3(0,0,0);
		
		for(int i =  0 ; i < twPosion.Length ; i++){	
			
			if(twPosion[i].tweenGroup==group){
				
				endV = twPosion[i].to;
				_isPlay = true;
				break;
			}
		}
		if(_isPlay){		
			
			for(int i =  0 ; i < twPosion.Length ; i++){	
				twPosion[i].enabled = false;
			}
			
			m_transform.parent = parent;		
			transform.localPosition = endV;
			if (activeOrDis)
				rotateGun.activeGun();
			else
				rotateGun.disableGun();
		}
	}
	
}
