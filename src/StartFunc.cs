/*
 * Runs the title screen as a time-driven intro that fades the fader image out and in to reveal two
 * panels in turn. When the start button is pressed it fades to black, lowers the music and loads
 * the Stage scene after 1 s.
 */
using UnityEngine;
using UnityEngine.UI;

public class StartFunc : MonoBehaviour {

	//開始フェードオブジェクト
	public GameObject fader;

	//三すくみのフェードオブジェクト
	public GameObject sanbaeFader;
	public GameObject sanbaePanel;

	//ヘッドセットのフェードオブジェクト
	public GameObject headsetFader;
	public GameObject headsetPanel;

	//ゲームスタートしたか
	private bool gameStart;
	//スタートからの時間
	private float startTimer;

	//シーン遷移の時間を絶対的なものにするため
	private float fadeInTimer;
	private bool gameStartIs;
	private int sceneCount;

	//BGM
	public GameObject bgmObject;
	private AudioSource bgmFader;

	// Use this for initialization
	void Start () {

		Time.timeScale = 1;
		gameStart = false;
		startTimer = 0.0f;
		fadeInTimer = 0.0f;
		FadeIn ();
		bgmFader = bgmObject.GetComponent<AudioSource> ();
	}

	private float fadeSpeed = 2.0f;

	//開始フェードイン
	private void FadeIn ()
	{
		fader.GetComponent<Image> ().CrossFadeAlpha (0.0f, 1.0f, false);
	}
	//開始フェードアウト
	private void FadeOut ()
	{
		fader.GetComponent<Image> ().CrossFadeAlpha (1.0f, 1.0f, false);
	}

	public void OnClickStartBtn()
	{
		gameStart = true;
		FadeOut ();
	}
	
	// Update is called once per frame
	void Update () {
	
		fadeInTimer += Time.deltaTime;
		//ヘッドセットフェードアウト
		if (fadeInTimer > 3.0f && sceneCount == 0) {
			sceneCount = 1;
			FadeOut ();
		}
		//ヘッドセットフェードイン
		else if (fadeInTimer > 4.0f && sceneCount == 1) {
			sceneCount = 2;
			sanbaeFader.SetActive (false);
			sanbaePanel.SetActive (false);
			FadeIn ();
		} 
		//三すくみフェードアウト
		else if (fadeInTimer > 8.0f && sceneCount == 2) {
			sceneCount = 3;
			FadeOut ();
		}
		//三すくみフェードイン
		else if (fadeInTimer > 9.0f && sceneCount == 3) {
			sceneCount = 4;
			headsetFader.SetActive (false);
			headsetPanel.SetActive (false);

			FadeIn ();
		} 
		else if (fadeInTimer > 10.0f && sceneCount == 4) {
			sceneCount = 5;
			fader.GetComponent<Image> ().enabled = false;

		}

		//スタートしたら
		if (gameStart == true) {
			// Switched back on so the fade shows even after the intro has turned the image off;
			// volume falls 0.5 per second, roughly half by the load.
			fader.GetComponent<Image> ().enabled = true;
			startTimer += Time.deltaTime;
			//BGMを小さく
			bgmFader.volume -= 0.5f * Time.deltaTime / 1.0f;
			//1秒後ステージ
			if(startTimer > 1.0f) {
				gameStart = false;
				//ステージ
				Application.LoadLevel ("Stage");
			}
		}
	}
}
