using UnityEngine;

/// <summary>
/// Holds only the state that Enemy3AI reads; nothing shown here changes playerInSight.
/// </summary>
public class Enemy3Sight : MonoBehaviour {

	public float fieldOfViewAngle = 110f;  //視野の角度
	public int playerInSight;  //プレイヤーがセンサーに引っ掛かっているか

	//角度での視認で見失った時のこれまでの睨んでいたベクトル
	public Vector3 personalLastSighting;
	private NavMeshAgent nav;	//ナビメッシュ
	private SphereCollider col;  //視野のコリジョンに使うトリガー
	private Animator anim;   //Animatorコンポーネント参照用

	private GameObject player;	//プレイヤー参照用
	private Animator playerAnim;	//プレイヤーのアニメーション参照
	private Vector3 previousSighting;	//最後にプレイヤーを見たところ
	private GameController gController;	//gameControllerオブジェクトの取得
	private int stageMask;	//視認のレイキャスト

	public bool eventZombieIs;

	// Awake is called when the script instance is being loaded.
	void Awake () {
		//最初にステージのマスクを作る
		stageMask = LayerMask.GetMask ("Stage");

		//コンポーネントを取得しておく
		nav = GetComponent<NavMeshAgent>();
		anim = GetComponent<Animator> ();

		//プレイヤー取得
		if (eventZombieIs) {
			// The event target tag is used only if eventZombieIs is set before Awake runs, for
			// example in the Inspector.
			player = GameObject.FindGameObjectWithTag ("EventTarget");
		} else {
			player = GameObject.FindGameObjectWithTag ("Player");

		}

		gController = GameObject.FindGameObjectWithTag ("GameController").GetComponent<GameController>();

		//初期位置の記録
		personalLastSighting = transform.position;
	}
}
