using UnityEngine;

public class StaffRollController : MonoBehaviour {

	public GameObject staffRollObject;  // 움직일 스태프롤 오브젝트.
	public GameObject sanbaeObject;  // 결과 발표 오브젝트.
	private UnityEngine.UI.Image sanbaeImage;  // 결과 발표의 이미지 컴포넌트.
	private RectTransform staffRollTransform;	// 스태프롤의 RectTransform. 이걸 옮길 것임.
	private AudioSource bgmFader;	// 스태프롤 BGM이 재생중인 오디오 소스.
	public GameObject exitBtn; // 돌아가기 버튼.
	
	private float leftTime;		// BGM 시작으로부터 흘러간 시간.
	
	private bool sanbaeFadeOut;	// 결과 발표의 페이드아웃이 시작되었는가?

	void Start () {
		staffRollTransform = staffRollObject.GetComponent<RectTransform>(); // staffRollTransform 잡기.
		bgmFader = GetComponent<AudioSource>(); // bgm 오디오소스 잡기.
		sanbaeFadeOut = false;	// 페이드 상태 초기화하는 등 여러 초기화.
		sanbaeImage = sanbaeObject.GetComponent<UnityEngine.UI.Image>();
		
		// The exit button is shown only when nowStage is 0.
		if(Singleton<DataManager>.Instance.nowStage == 0){
			exitBtn.SetActive(true);
		}
	}
	
	public void exitBtnCallback(){
		// 스테이지 선택부터 로드한다.
		Application.LoadLevel("Stage");
	}
	
	void Update () {
		// 아름다운 볼륨조절과 크로스페이드.
		if(leftTime < 4.0f){ 
			// Volume rises 0.25 per second for the first 4 seconds, so it climbs by about 1.0 from
			// wherever the AudioSource starts.
			bgmFader.volume += (Time.deltaTime * 0.25f);
		}
		leftTime += Time.deltaTime;
		
		// Scrolls 47 units per second until localPosition.y reaches 2000, then stops.
		if(staffRollTransform.localPosition.y < 2000.0f){
			// 스태프롤의 LocalPosition을 올려줌. 위로 올라가는 스태프롤.
			staffRollTransform.localPosition += new Vector3(0.0f, Time.deltaTime * 47.0f, 0.0f);
		}
		// After 61 seconds the image fades to transparent over 3 seconds and the BGM falls 0.3 per
		// second; the flag keeps CrossFadeAlpha to a single call.
		if(leftTime > 61.0f){
			if(sanbaeFadeOut == false) {
				sanbaeImage.CrossFadeAlpha(0.0f, 3.0f, false); // 페이드.
				sanbaeFadeOut = true;
			}
			bgmFader.volume -= (Time.deltaTime * 0.3f);	// 서서히 볼륨 줄이기.
		}
		// The load call runs every frame past 65 seconds until the scene changes.
		if(leftTime > 65.0f){	// 좀 지나면 로딩 시작.
			if(Singleton<DataManager>.Instance.nowStage == 27){
				Application.LoadLevel("Stage_37");
			}else{
				Application.LoadLevel("Stage");
			}
		}
	}
}
