/*
 * Drives a zombie from Enemy3Sight's playerInSight much as Enemy2AI does, but with its own
 * numbers. It uses moveSpeed 1.9 and, when backing off, a 40 degree swing at triple speed, 5.7.
 * State 0 makes it stop, and its attack sets the goal 3 units in front of the player. While
 * walking to a sighting it jitters the main camera in short bursts, keeping the applied offset in
 * cameraShake so that offset can be removed.
 */
using UnityEngine;

public class Enemy3AI : MonoBehaviour {
	// 状態列挙型
	public enum MonsterState
	{
		idle = 0,
		trace = 1,
		attack = 2,
		die = 3,
	}
	public Transform[] patrolWayPoints;				//パトロールのwaypoint
	private Enemy3Sight enemySight;				// 自作のセンサースクリプト
	private NavMeshAgent nav;					// NavMeshAgent コンポーネント
	private Transform player;					// Transform コンポーネント
	private float chaseTimer;						// プレイヤーを見失ってからの時間
	private float patrolTimer;						// パトロール移動中の時間
	private int wayPointIndex;						// パトロール中次に向かうマーカーのインデックス番号
	private Animator anim;					// Animator コンポーネント
	//  移動速度
	private float moveSpeed = 1.9f;
	//  パトロール移動速度
	public float patrolSpeed = 2f;
	//  追跡移動速度
	public float chaseSpeed = 5f;
	//追跡をあきらめるまでの時間
	public float chaseWaitTime = 5f;
	//パトロールのマーカーに到達してから止まっている時間
	public float patrolWaitTime = 1f;

	private AudioSource audio;	// AudioSource コンポーネント
	public AudioClip[] zombieAudio;
	private GameController gController;	//gameControllerオブジェクトの取得
	private bool AttackIs;
	private GameObject cameraObject;
	private float walkTimer = 0.2f;
	private int beforePlayerInSight;
	private bool shineIs;
	private float shineTimer;
	private Vector3 cameraShake;

	//効果音のタイマー
	private float timer;

	// Use this for initialization
	// Awake is called when the script instance is being loaded.
	void Awake () {
		
		// "EnemySight接続
		enemySight = GetComponent<Enemy3Sight>();

		// NavMeshAgent接続
		nav = GetComponent<NavMeshAgent>();
		nav.speed = moveSpeed;

		if (enemySight.eventZombieIs) {
			player = GameObject.FindGameObjectWithTag ("EventTarget").transform;
		} else {
			player = GameObject.FindGameObjectWithTag ("Player").transform;
		}

		// Animator接続
		anim = GetComponent<Animator>();

		audio = GetComponent<AudioSource>();
		timer = 10.0f;

		//gameControllerオブジェクトの取得
		gController = GameObject.FindGameObjectWithTag ("GameController").GetComponent<GameController>();
		AttackIs = false;
		// Moving shifts this object's position directly, so an object tagged MainCamera must exist
		// when Awake runs.
		cameraObject = GameObject.FindGameObjectWithTag ("MainCamera");
	}

	void Update () {

		if (!AttackIs && !gController.stageClear){
			if (beforePlayerInSight != enemySight.playerInSight) {
				timer = 10.0f;
				beforePlayerInSight = enemySight.playerInSight;
				audio.Stop ();
			}
			if (!shineIs) {
				if (enemySight.playerInSight == 1) {
					Moving ();

				} else if (enemySight.playerInSight == 2) {
					BackMoving ();

				} else if (enemySight.playerInSight == 3) {
					Attack ();
				} else {
					Stop ();
				}
			} 
			else {
				BackMoving ();
			}
		}
	}

	//近くまで来たら攻撃する
	private void Attack() {
		if (gController.life) {

			// Here the player looks at the enemy's full position and so can tilt as well as turn;
			// no clip 3 plays.
			player.LookAt (transform.position);

		}

		//プレイヤーの前方を目的地にする
		nav.destination = player.position + player.forward * 3.0f;
		nav.Resume ();

		anim.SetBool ("AttackIs", true);
		audio.PlayOneShot (zombieAudio [2], 1.0f);

		//イベントではないとき
		if(!enemySight.eventZombieIs) {
			gController.life = false;
		}
		AttackIs = true;
	}

	private void BackMoving() {
		if (!shineIs) {
			shineIs = true;
		}
		//追跡移動処理 ————————基本Enemy2AIと同じ——————————

		//プレイヤーから目標（ターゲット）方向を見たとき 目標の座標がプレイヤーから見て右にあるか・左にあるか判定
		Vector3 destLocal = player.InverseTransformPoint(transform.position);//destにはターゲットの座標が入る

		//回転するクォーターニオン
		Quaternion rotateQua = Quaternion.identity;
		//回る方向の変数
		Vector3 rotDirection;

		//回るときに現在の位置の情報が必要なのであとで使います
		Vector3 targetDirection = transform.position - player.position;//敵の位置－プレイヤーの位置＝敵へのベクトル
		// There is no angle or distance gate, so every call aims 8 units ahead of the player,
		// swung 40 degrees toward the enemy's side; e.g. with the player at the origin facing +z
		// and the enemy on its left, the goal is about (-5.1,0,6.1).
		targetDirection = player.forward * 8.0f;

		if (destLocal.x > 0)
		{//プレイヤーからみて Ｒ（右）
			rotateQua = Quaternion.Euler(0,40,0);
			//クォータァーニオン*ベクトル＝回転したベクトルを返すらしい！（入る前に「＊」でした）
			rotDirection = rotateQua * targetDirection;//回転した後の方向
		}
		else
		{//プレイヤーからみて Ｌ（左）
			rotateQua = Quaternion.Euler(0,-40,0);
			rotDirection = rotateQua * targetDirection;  
		}

		//回転した方向にプレイヤーの座標を足してやらないと原点を中心に回ってしまいます
		rotDirection += player.position;

		nav.destination = rotDirection;
		nav.speed = moveSpeed*3;
		nav.Resume ();

		anim.SetInteger ("ZombieStatus", 1);

		timer += Time.deltaTime;
		if (timer >= 6.0f) {
			audio.PlayOneShot (zombieAudio [0], 1.0f);
			timer = 0.0f;
		}

		shineTimer += Time.deltaTime;
		// As in Enemy2AI, after 2 s of backing off the enemy is set to chase again.
		if (shineTimer >= 2.0f) {
			shineIs = false;
			shineTimer = 0.0f;
			enemySight.playerInSight = 1;
		}
	}

	private void Stop() {
		anim.SetInteger ("ZombieStatus", 0);
		nav.Stop ();

		timer += Time.deltaTime;
		if (timer >= 6.0f) {
			audio.PlayOneShot (zombieAudio [0], 1.0f);
			timer = 0.0f;
		}
	}

	// プレイヤー発見時の移動処理
	private void Moving() {
		anim.SetInteger ("ZombieStatus", 1);

		nav.speed = moveSpeed;
		nav.destination = enemySight.personalLastSighting;  //移動先決定
		nav.Resume();  //止まっていた或いは、別のDestinationに向かっていた場合のために再度移動開始

		timer += Time.deltaTime;
		if (timer >= 6.0f) {
			audio.PlayOneShot (zombieAudio [1], 1.0f);
			timer = 0.0f;
		}

		//目的地に近づいたら発見状態を解除する
		float distance = Vector3.Distance(transform.position, enemySight.personalLastSighting);

		// The 1.0 unit arrival radius is twice Enemy2AI's, and dropping to state 0 here makes the
		// enemy stop.
		if (distance < 1.0f) {
			enemySight.playerInSight = 0;
		}

		//カメラを揺らす
		walkTimer += Time.deltaTime;
		// Between 0.8 and 0.9 s the camera is nudged each frame by -0.2 to 0.1 on x and z from its
		// place, the last nudge taken back first; integer Random.Range excludes 2.
		if(walkTimer >= 0.8f)
		{
			float cameraX = Random.Range(-2, 2);
			float cameraZ = Random.Range(-2, 2);
			// walkTimer starts at 0.2, so the first burst begins after 0.6 s of Moving; later
			// bursts come about every 0.9 s because the timer returns to 0.
			cameraObject.transform.position -= cameraShake;
			cameraShake = new Vector3(cameraX * 0.1f, 0, cameraZ * 0.1f);
			cameraObject.transform.position += cameraShake;
			// At 0.9 s the offset applied on this same frame is taken off again and cameraShake is
			// zeroed, ending the burst.
			if(walkTimer >= 0.9f)
			{
				walkTimer = 0;
				cameraObject.transform.position -= cameraShake;
				cameraShake = Vector3.zero;
			}

		}
	}

	// 巡回移動処理
	private void Patrolling()
	{
		//移動速度
		nav.speed = patrolSpeed;
		//マーカーに到達してから指定時間経過したら次のマーカーを指定する
		if(nav.remainingDistance < nav.stoppingDistance)
		{
			// Arrival is judged by the agent's remaining path against its stoppingDistance instead
			// of a fixed radius, and the move uses patrolSpeed.
			patrolTimer += Time.deltaTime;
			if(patrolTimer >= patrolWaitTime )
			{
				//今回の移動目的地が巡回パスのコースの最後だったら最初に戻す
				if(wayPointIndex == patrolWayPoints.Length-1)
				{
					// Wraps past the last marker; patrolWayPoints needs at least one entry for the
					// lookup below.
					wayPointIndex = 0;
				}
				else
				{
					//まだ中間地点だったら一つ次のマーカーを指定する
					wayPointIndex++;
				}
				//パトロールタイマーだけをリセットする
				patrolTimer = 0;
			}

		}
		else
		{
			//マーカーに到達できてなかったらタイマーは常にゼロ
			patrolTimer = 0;
		}
		//次に向かうマーカーの座標を出して目的地指定
		nav.destination = patrolWayPoints[wayPointIndex].position;
	}

}
