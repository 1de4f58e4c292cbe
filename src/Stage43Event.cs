using UnityEngine;

/// <summary>
/// One-shot event zone: spawns zombie3 at target's position the first time anything stays in the
/// trigger.
/// </summary>
public class Stage43Event : MonoBehaviour {
	public GameObject zombie3;
	public GameObject target;
	bool createIs;
	// Use this for initialization
	void Start () {
		createIs = false; 
	}


	//이벤트영역에 플레이어가 진입하면 몬스터 생성.
	void OnTriggerStay(Collider other)
	{
		// createIs guards against a second spawn within the same physics step before the
		// deactivation takes effect.
		if (createIs == false) {
			createIs = true;
		    CreateZombie();
			//자기 자신은 비활성화한다(2회 실행 방지)
		}
	}

	//몬스터 생성
	void CreateZombie()
	{
		Instantiate (zombie3, target.transform.position, Quaternion.Euler(0.0f, 0.0f, 0.0f));
		// Deactivating the zone stops further trigger calls.
		gameObject.SetActive(false);
	}



}
