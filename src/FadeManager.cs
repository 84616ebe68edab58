/*
 * Keeps one full-screen cover alive across scenes and animates its alpha with the single
 * TweenAlpha that Awake adds. Fade starts the tween, and the coroutines wait while it stays
 * enabled, which relies on the tween switching itself off when it reaches its end. Darkly fades to
 * opaque, shows the chosen loading animations, runs an optional action and loads the scene,
 * leaving the cover up. Brightly, run after the load, fades the same color back to clear and hides
 * everything. TransFade does both halves in one call around an action.
 */
using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// 画面全体を覆うフェードの管理（シーンをまたいで残る）
/// Darkly で覆ってシーンを読み込み、読み込んだ先のシーンが Brightly で明ける。
/// 覆っている間はカバーのコライダーでタップを通さない。
/// </summary>
public class FadeManager : Singleton<FadeManager>
{
	//画面を覆うカバー
	[SerializeField]
	UISprite cover;
	//「ロード中」のラベル
	[SerializeField]
	UILabel nowloading;
	//暗転中のロードアニメーション
	[SerializeField]
	GameObject loading;
	//暗転中のぼくのアニメーション
	[SerializeField]
	GameObject boku;

	//次に暗転する色
	static Color fadecolor = Color.black;

	/// <summary>
	/// This is the only tween on the cover, and every fade reuses it. Starting a fade while another
	/// runs restarts it from the current alpha.
	/// </summary>
	TweenAlpha tween;

	//暗転中にロードアニメーションを出すかどうか
	public bool IsLodingAnima { get; set; }
	//暗転中にぼくのアニメーションを出すかどうか
	public bool IsBokuAnima { get; set; }

	public UILabel NowLoadingLabel { get { return nowloading; } }

	void Awake()
	{
		DontDestroyOnLoad(gameObject);
		// Both animations default to on. Callers turn them off before Darkly to cover the screen
		// without them.
		IsLodingAnima = true;
		IsBokuAnima = true;

		// Disabled so it does not run until Fade starts it.
		tween = cover.gameObject.AddComponent<TweenAlpha>();
		tween.enabled = false;

		//起動時は覆っていない
		cover.alpha = 0;
		cover.SetActive(false);
		nowloading.SetActive(false);
		loading.SetActive(false);
		boku.SetActive(false);

		//起動時：レビューのURLが無ければ設定の値にする
		if (GameDataExtension.Data == null) GameDataExtension.LoadSetting();
		// Only seeds reviewurl when it is missing, and a value already stored is kept, so
		// Setting.xml's ReviewURL acts as a default. Setting.xml is loaded first if nothing has
		// loaded it yet.
		if (!PlayerPrefs.HasKey("reviewurl")) PlayerPrefs.SetString("reviewurl", GameDataExtension.Data.ReviewURL);
	}

	/// <summary>
	/// すぐに覆う（透明度を指定）
	/// </summary>
	public static void SetActive(bool active, float value)
	{
		// Sets the cover at once without touching the tween, so a running fade keeps writing alpha
		// until it ends.
		Instance.cover.SetActive(active);
		Instance.cover.alpha = value;
	}

	/// <summary>
	/// 次に暗転する色
	/// </summary>
	public static void SetColor(Color color)
	{
		// Stored statically, so the color stays in force for every later Darkly until it is
		// changed again, across scene loads too.
		fadecolor = color;
	}

	/// <summary>
	/// シーンを作っている間のロード表示
	/// </summary>
	public static void LoadingStart()
	{
		if (LoadingAnimation.Instance != null) LoadingAnimation.Instance.AnimaStart(0.2f);
	}

	public static void LoadingStop()
	{
		if (LoadingAnimation.Instance != null) LoadingAnimation.Instance.AnimaStop(0.2f);
	}

	/// <summary>
	/// カバーの透明度を変え始める（tween.enabled の間は変化中）
	/// </summary>
	void Fade(Color color, float to, float time)
	{
		cover.SetActive(true);
		// Only the RGB changes here. Keeping the current alpha means the color switch causes no
		// jump before the tween starts from that same alpha.
		cover.color = new Color(color.r, color.g, color.b, cover.alpha);
		tween.from = cover.alpha;
		tween.to = to;
		tween.duration = time;
		tween.ResetToBeginning();
		tween.PlayForward();
	}

	/// <summary>
	/// 覆いを外す
	/// </summary>
	void Uncover()
	{
		cover.SetActive(false);
		nowloading.SetActive(false);
		loading.SetActive(false);
		boku.SetActive(false);
	}

	/// <summary>
	/// 暗転してシーンを読み込む（覆ったまま次のシーンへ）
	/// </summary>
	/// <param name="sceneName">読み込むシーン</param>
	/// <param name="time">暗転の時間</param>
	/// <param name="action">覆ってから読み込む前に行う処理</param>
	public IEnumerator Darkly(string sceneName, float time, Action action = null)
	{
		// The stored fadecolor decides the color here, not a parameter.
		Fade(fadecolor, 1, time);
		while (tween.enabled) yield return null;

		// The animations appear only once the screen is fully covered.
		loading.SetActive(IsLodingAnima);
		boku.SetActive(IsBokuAnima);

		if (action != null)
		{
			action();
		}
		// Nothing here uncovers the screen: the cover stays opaque until Brightly runs after the
		// load.
		Application.LoadLevel(sceneName);
	}

	/// <summary>
	/// 明転（覆いを外す）
	/// </summary>
	public IEnumerator Brightly(float time = 0.5f)
	{
		// Animations switched off since Darkly are hidden before the fade. Ones still on stay
		// visible until Uncover.
		if (!IsLodingAnima) loading.SetActive(false);
		if (!IsBokuAnima) boku.SetActive(false);

		// Fading with cover.color reuses whatever color Darkly or TransFade covered with.
		Fade(cover.color, 0, time);
		while (tween.enabled) yield return null;
		Uncover();
	}

	/// <summary>
	/// 覆って処理をしてから明ける（時間は前後合わせて）
	/// </summary>
	public IEnumerator TransFade(float time, Action action)
	{
		// Defaults to white with no wait while covered.
		return TransFade(time, action, Color.white, 0);
	}

	public IEnumerator TransFade(float time, Action action, Color color)
	{
		return TransFade(time, action, color, 0);
	}

	/// <summary>
	/// 覆って処理をしてから明ける
	/// </summary>
	/// <param name="time">暗転と明転の時間（前後合わせて）</param>
	/// <param name="action">覆っている間に行う処理</param>
	/// <param name="color">覆う色</param>
	/// <param name="wait">覆ったまま待つ時間</param>
	public IEnumerator TransFade(float time, Action action, Color color, float wait)
	{
		// The time is split between the two halves: 1 second gives 0.5 to cover and 0.5 to
		// uncover, plus any wait in between.
		Fade(color, 1, time / 2);
		while (tween.enabled) yield return null;

		if (action != null)
		{
			action();
		}
		if (wait > 0)
		{
			yield return new WaitForSeconds(wait);
		}

		Fade(color, 0, time / 2);
		while (tween.enabled) yield return null;
		Uncover();
	}
}
