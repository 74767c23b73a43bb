/*
 * Drives a close-up camera on an enemy. Show places the camera in front of the enemy and starts a
 * slow side-to-side drift in Update, and StopShow ends the drift and disables the camera. While
 * the show runs, unless the stored _type is 0, 1 or 5 (or 4 on level "4"), enemies other than
 * those with m_count 0 are hidden each frame, and StopShow shows them again.
 */
using UnityEngine;

public class GameStartShow : MonoBehaviour {
	private Camera m_selfCamera;
	private Transform m_selfTransform;

	private Vector3 moveVec_1;
	private Vector3 moveVec_2;

	void Start () {
		m_selfCamera = GetComponent<Camera> ();
		m_selfTransform = transform;
		GetComponent<AudioListener> ().enabled = false;
	}

	private int _moveNum;
	private int _type;
	// Update is called once per frame
	void Update () {
		if (_isShow) 
		{
			// Moves along the camera's right axis as set in Show, 0.0005 units per frame: 1000
			// frames one way, 1000 frames back, then one frame with no move while the counter
			// resets.
			if (_moveNum < 1000) 
			{
				m_selfTransform.localPosition += moveVec_1;
			} 
			else if (_moveNum < 2000) 
			{
				m_selfTransform.localPosition += moveVec_2;
			} 
			else
			{
				_moveNum = 0;
			}
			_moveNum++;

			_type = PlayerPrefs.GetInt ("_type");
			if (_type != 0 && _type != 1 && _type != 5) {
				if (_type == 4 && PlayerPrefs.GetString ("_level").CompareTo ("4") == 0) {	// 狩猎模式的拍摄次数中 不需要加载所有的模型
					return;
				}
				foreach (Enemy enemy in EnemyController.getInstance.Enemies.Values) {
					if (enemy.m_count != 0 && enemy.gameObject.activeSelf) {
						enemy.gameObject.SetActive (false);
					}
				}
			}
		}
	}

	/// 功能：一系列动画显示
	private Animator enemyAnimator;
	private bool _isShow=false;
	public void Show(Transform enemyTransform){
		Vector3 heightVec = new Vector3 (0, 1.4f, 0);
		m_selfTransform.position = enemyTransform.position + enemyTransform.forward * 2 + heightVec;
		m_selfTransform.LookAt (enemyTransform.position + heightVec);
		Vector3 targetVec = m_selfTransform.right * 0.0005f ;
		moveVec_1 = targetVec;
		moveVec_2 = -targetVec;

		foreach (Enemy enemy in EnemyController.getInstance.Enemies.Values) 
		{
			if( 0 == enemy.m_count )
			{
				// Unscaled time keeps this enemy animating even when Time.timeScale is lowered;
				// StopShow restores Normal.
				enemyAnimator = enemy.gameObject.GetComponent<Animator>();
				enemyAnimator.updateMode=AnimatorUpdateMode.UnscaledTime;
				break;
			}
		}

		_isShow = true;
	}

	/// 功能：停止所有动画效果；动画播放完之后改变摄像机的使能
	public void StopShow(){
		_isShow = false;
		m_selfCamera.enabled = false;
		foreach (Enemy enemy in EnemyController.getInstance.Enemies.Values) {
			if( 0 != enemy.m_count )
			{
				if(0 != _type && 1 != _type && 5 != _type){
					enemy.gameObject.SetActive (true);
				}
			}

			enemy.m_isStandInit = true;
		}

		enemyAnimator.updateMode=AnimatorUpdateMode.Normal;
		enemyAnimator=null;
	}
}
