/*
 * Drives one zombie each frame from the integer state that Enemy2Sight writes into playerInSight.
 * State 0 patrols the waypoints or stands still, 1 walks to the last sighting, 2 circles away from
 * the player's gaze, and 3 attacks. BackMoving sets shineIs and keeps running for 2 s whatever the
 * sensor says, then hands the enemy back to state 1. Moving drops it to state 0 once it reaches
 * the sighting. A single timer paces the groan clips at one per 6 s, and Attack ends all later
 * Update work for this instance.
 */
using UnityEngine;

public class Enemy2AI : MonoBehaviour {
	// 状態列挙型 
	public enum MonsterState   
	{          
		idle = 0,     
		trace = 1,        
		attack = 2,         
		die = 3,  
	}
	public Transform[] patrolWayPoints;				//パトロールのwaypoint
	private Enemy2Sight enemySight;				// 自作のセンサースクリプト
	private NavMeshAgent nav;					// NavMeshAgent コンポーネント
	private Transform player;					// Transform コンポーネント
	private float chaseTimer;						// プレイヤーを見失ってからの時間
	private float patrolTimer;						// パトロール移動中の時間
	private int wayPointIndex;						// パトロール中次に向かうマーカーのインデックス番号
	private Animator anim;					// Animator コンポーネント
	//  移動速度
	private float moveSpeed = 3.5f;

	//  パトロール移動速度
	public float patrolSpeed = 2f;            

	//  追跡移動速度
	public float chaseSpeed = 5f; 

	//追跡をあきらめるまでの時間
	public float chaseWaitTime = 5f; 

	//パトロールのマーカーに到達してから止まっている時間 
	public float patrolWaitTime = 0.2f;

	private AudioSource audio;	// AudioSource コンポーネント
	public AudioClip[] zombieAudio;
	private GameController gController;	//gameControllerオブジェクトの取得
	private bool AttackIs;

	private int beforePlayerInSight;
	private bool shineIs;
	private float shineTimer;

	//効果音のタイマー
	private float timer;

	// Use this for initialization
	// Awake is called when the script instance is being loaded.
	void Awake () {
		moveSpeed = 3.5f;

		// "EnemySight接続
		enemySight = GetComponent<Enemy2Sight>();

		// NavMeshAgent接続
		nav = GetComponent<NavMeshAgent>();
		nav.speed = moveSpeed;

		// Enemy2Sight's eventZombieIs picks the target, so both scripts aim at the same tagged
		// object; that component must sit on this object.
		if (enemySight.eventZombieIs) {
			player = GameObject.FindGameObjectWithTag ("EventTarget").transform;
		} else {
			player = GameObject.FindGameObjectWithTag ("Player").transform;
		}

			// Animator接続
			anim = GetComponent<Animator>();

		audio = GetComponent<AudioSource>();
		// Starting at 10, above the 6 s threshold, makes the first state method that runs play its
		// clip at once instead of after 6 s.
		timer = 10.0f;

		//gameControllerオブジェクトの取得  
		gController = GameObject.FindGameObjectWithTag ("GameController").GetComponent<GameController>();
		AttackIs = false;
	}

	// Update is called once per frame
	void Update () {

		if (!AttackIs && !gController.stageClear){
			// When the sensor state changes, the clip that is playing is cut and the timer goes
			// back to 10, so the new state's clip plays on this same frame.
			if (beforePlayerInSight != enemySight.playerInSight) {
				timer = 10.0f;
				beforePlayerInSight = enemySight.playerInSight;
				audio.Stop ();
			}
			// While shineIs is set, the sensor value is ignored until BackMoving's 2 s window
			// ends.
			if (!shineIs) {
				if (enemySight.playerInSight == 1) {
					Moving ();

				} else if (enemySight.playerInSight == 2) {
					BackMoving ();

				} else if (enemySight.playerInSight == 3) {
					Attack ();
				} else {
					//巡回のwaypointが0でなければ
					if (patrolWayPoints.Length > 0) {
						Patrolling ();
					} else {
						Stop ();
					}
				}
			} 
			else {
				BackMoving ();
			}
		}
	}

	private void Attack() {
		if (gController.life) {

			// Using the enemy's x and z with the player's own y turns the player toward the enemy
			// on the horizontal plane only.
			player.LookAt (new Vector3 (transform.position.x, player.position.y, transform.position.z));
			audio.PlayOneShot (zombieAudio [3], 1.0f);

		}

		//プレイヤーの前方を目的地にする
		nav.destination = player.position + player.forward * 1.4f;
		nav.Resume ();

		anim.SetBool ("AttackIs", true);
		audio.PlayOneShot (zombieAudio [2], 1.0f);

		//イベントではないとき
		if(!enemySight.eventZombieIs) {
			gController.life = false;
		}
		// Nothing in this class resets AttackIs, so this is the last frame on which Update does
		// anything.
		AttackIs = true;
	}

	private void BackMoving() {
		if (!shineIs) {
			shineIs = true;
		}
		//プレイヤーから敵への方向
		Vector3 dir = transform.position - player.transform.position;
		//プレイヤーから見た敵への角度
		float playerAngle = Vector3.Angle(dir, player.transform.forward);
		//プレイヤーから敵への距離
		float distance = Vector3.Distance(transform.position, player.transform.position);

		//プレイヤーから見た敵への距離・角度を判定
		if (playerAngle < enemySight.personalFieldOfViewAngle*0.5f && distance < 9.0f)
		{
			//プレイヤーから目標（ターゲット）方向を見たとき 目標の座標がプレイヤーから見て右にあるか・左にあるか判定
			Vector3 destLocal = player.InverseTransformPoint(transform.position);//destにはターゲットの座標が入る
			//回転するクォーターニオン
			Quaternion rotateQua = Quaternion.identity;
			//回る方向の変数
			Vector3 rotDirection;

			//回るときに現在の位置の情報が必要なのであとで使います
			Vector3 targetDirection = transform.position - player.position;
			//敵の位置－プレイヤーの位置＝敵へのベクトル
			targetDirection = player.forward * 8.0f;

			// destLocal is the enemy in the player's local space, so a positive x means the enemy
			// is on the player's right and the goal swings 50 degrees that way; e.g. with the
			// player at the origin facing +z and the enemy at (3,0,5), (0,0,8) turns to about
			// (6.1,0,5.1).
			if (destLocal.x > 0)
			{//プレイヤーからみて Ｒ（右）
				rotateQua = Quaternion.Euler(0,50,0);
				//クォータァーニオン＊ベクトル＝回転したベクトルを返すらしい！（入る前に「＊」でした）
				rotDirection = rotateQua * targetDirection;//回転した後の方向
			}
			else
			{//プレイヤーからみて Ｌ（左）
				rotateQua = Quaternion.Euler(0,-50,0);
				rotDirection = rotateQua * targetDirection;  
			}

			//回転した方向にプレイヤーの座標を足してやらないと原点を中心に回ってしまいます
			rotDirection += player.position;

			// Reached only when the enemy is within half of personalFieldOfViewAngle of the
			// player's facing and under 9 units away; otherwise the agent keeps its previous
			// destination and speed.
			nav.destination = rotDirection;
			nav.speed = moveSpeed * 2;
			nav.Resume ();

			anim.SetInteger ("ZombieStatus", 1);
		}

		timer += Time.deltaTime;
		if (timer >= 6.0f) {
			audio.PlayOneShot (zombieAudio [1], 1.0f);
			timer = 0.0f;
		}

		// shineTimer grows only here, and setting the state to 1 makes the next frame run Moving
		// toward the last sighting.
		shineTimer += Time.deltaTime;
		if (shineTimer >= 2.0f) {
			shineIs = false;
			shineTimer = 0.0f;
			enemySight.playerInSight = 1;
		}
	}

//敵停止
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
		nav.speed = moveSpeed;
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

		// Within 0.5 units the state drops to 0, so the next frame patrols or stops unless
		// CheckPlayer has seen the target again.
		if (distance < 0.5f) {
			enemySight.playerInSight = 0;
		}
	}

// 巡回移動処理
	private void Patrolling()
	{
		//移動速度
		nav.speed = moveSpeed * 2;
		anim.SetInteger ("ZombieStatus", 1);
		timer += Time.deltaTime;
		if (timer >= 6.0f) {
			audio.PlayOneShot (zombieAudio [0], 1.0f);
			timer = 0.0f;
		}
		//自分と次に向かうマーカーの位置との距離
		float distance = Vector3.Distance (transform.position, patrolWayPoints [wayPointIndex].position);

		//0.5m以内に近づいたか判定
		if (distance < 0.5f) {
			//マーカーに到達してから指定時間経過したら次のマーカーを指定する            
			patrolTimer += Time.deltaTime;

			// patrolTimer builds only within 0.5 units of the marker, so the enemy waits
			// patrolWaitTime there; with three markers the index runs 0, 1, 2, 0.
			if (patrolTimer >= patrolWaitTime) {
				//今回の移動目的地が巡回パスのコースの最後だったら最初に戻す                
				if (wayPointIndex == patrolWayPoints.Length - 1) {
					wayPointIndex = 0;
				} else {
					//まだ中間地点だったら一つ次のマーカーを指定する                    
					wayPointIndex++;
				}
				//パトロールタイマーだけをリセットする                
				patrolTimer = 0;
			}
		} else {
			//マーカーに到達できてなかったらタイマーは常にゼロ
			patrolTimer = 0;
		}
		//次に向かうマーカーの座標を出して目的地指定                   
		nav.destination = patrolWayPoints [wayPointIndex].position;
	}

}
