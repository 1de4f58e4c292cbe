/*
 * Every 0.3 s a coroutine started in Awake casts a ray from one unit above the enemy toward the
 * target. Only when that ray reaches the target does it raise playerInSight to 1, 2 or 3, and it
 * may record personalLastSighting for the AI. It never sets the state back to 0; Enemy2AI does
 * that.
 */
using UnityEngine;
using System.Collections;

public class Enemy2Sight : MonoBehaviour {

	public float fieldOfViewAngle = 110f;  //視野の角度
	public float personalFieldOfViewAngle = 40f;	//背面の視野
	public int playerInSight;  //プレイヤーがセンサーに引っ掛かっているか

	//角度での視認で見失った時のこれまでの睨んでいたベクトル
	public Vector3 personalLastSighting;  
	public float targetDistance = 9.0f;	//視認のレイキャストの長さ
	private NavMeshAgent nav;	//ナビメッシュ
	private SphereCollider col;  //視野のコリジョンに使うトリガー
	private Animator anim;   //Animatorコンポーネント参照用

	private GameObject player;	//プレイヤー参照用
	private PlayerMove playerScript;	//プレイヤーのスクリプト参照用
	private Animator playerAnim;	//プレイヤーのアニメーション参照
	private Vector3 previousSighting;	//最後にプレイヤーを見たところ
	private GameController gController;	//gameControllerオブジェクトの取得
	private int stageMask;	//視認のレイキャスト

	public bool eventZombieIs;	//イベント用ゾンビか
	public GameObject checkPrint;

	// Awake is called when the script instance is being loaded.
	void Awake () {
		//最初にステージのマスクを作る
		stageMask = LayerMask.GetMask ("Stage");

		//コンポーネントを取得しておく
		nav = GetComponent<NavMeshAgent>();
		anim = GetComponent<Animator> ();

		//プレイヤー取得
		if (eventZombieIs) {
			player = GameObject.FindGameObjectWithTag ("EventTarget");
		} else {
			player = GameObject.FindGameObjectWithTag ("Player");
			// playerScript is fetched only for the Player target, and CheckPlayer reads isRunState
			// only when eventZombieIs is false.
			playerScript = player.GetComponent<PlayerMove> ();
		}

		gController = GameObject.FindGameObjectWithTag ("GameController").GetComponent<GameController>();

		//初期位置の記録
		personalLastSighting = transform.position;

		StartCoroutine (CheckPlayer (0.3f)); //0.3秒ごとに処理を行う
	}

	//結構な操作なのでコルーチン使いました。使わなくてもいいです、
	IEnumerator CheckPlayer (float waitTime){
		while(true){
			//ゾンビから見たプレイヤーの位置（ベクトル）
			Vector3 direction = player.transform.position - transform.position;
			//ゾンビが正面を向いたときとプレイヤーへのベクトルのなす角度
			float angle = Vector3.Angle(direction, transform.forward);

			//レイキャストがプレイヤーに当たったら判定する
			RaycastHit hit;
			// The mask admits only the Stage layer, so the first Stage collider within
			// targetDistance must be the target itself; a Stage wall in between blocks the
			// sighting.
			if (Physics.Raycast (transform.position + transform.up, direction.normalized, out hit, targetDistance, stageMask)
				&& hit.collider.gameObject == player) {

				//直視してダッシュで近づいたら基本見つかる。
				if (!eventZombieIs && playerScript.isRunState) {
					playerInSight = 1;
					personalLastSighting = player.transform.position;
				}
				//視野角にはいっていたら
				if (angle < fieldOfViewAngle * 0.5f) {
					playerInSight = 1;   //プレイヤーを発見
					personalLastSighting = player.transform.position;
				}

				//プレイヤーから見た追跡判定
				//プレイヤーから敵への方向
				Vector3 playerDir = transform.position - player.transform.position;
				//プレイヤーから見た敵への角度
				float playerAngle = Vector3.Angle(playerDir, player.transform.forward);
				//プレイヤーから敵への距離
				float distance = Vector3.Distance(transform.position, player.transform.position);

				//プレイヤーから見た敵への距離・角度を判定
				if (playerAngle < personalFieldOfViewAngle*0.5f && angle < fieldOfViewAngle * 0.5f && distance < 6.0f)
				{
					// Later tests overwrite earlier ones. Facing within 20 degrees of the enemy,
					// inside its view cone and under 6 units gives 2 and leaves
					// personalLastSighting as it was. Otherwise anything under 2 units gives 3,
					// e.g. a target 1.5 units ahead that faces away.
					playerInSight = 2;   //プレイヤーに見られている
				}
				else if (distance < 2.0f) {
					playerInSight = 3;
					personalLastSighting = player.transform.position;
				}
			}
			yield return new WaitForSeconds (waitTime);  //指定時間待機
		}
	}
}
