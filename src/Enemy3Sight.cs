using UnityEngine;

/// <summary>
/// Holds the state that Enemy3AI reads; Enemy3Sight.CheckPlayer.cs sets it.
/// </summary>
public partial class Enemy3Sight : MonoBehaviour {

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
}
