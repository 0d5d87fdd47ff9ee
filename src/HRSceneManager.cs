/*
 * Lazily created singleton MonoBehaviour for shared UI helpers: a waiting label, timed pop-up
 * messages, quality colours and icon sprite names. GetInstance builds a new GameObject carrying
 * this component on its first call, and the waiting label and each pop-up label are parented under
 * it. Quality levels from data rows are clamped into the five-entry colour table, so label colours
 * and frame sprite names stay in range.
 */
using System.Collections;
using UnityEngine;
using ZalveFen;
/// <summary>
/// 公用界面管理：等待遮罩、飘字提示、品质颜色、图标
/// </summary>
public class HRSceneManager : MonoBehaviour {
	private static HRSceneManager mInstance = null;
	/// <summary>
	/// Only the first call creates the object; if it has been destroyed, Unity's null check makes
	/// the next call create another.
	/// </summary>
	public static HRSceneManager GetInstance(){
		if(mInstance == null){
			mInstance = new GameObject("HRSceneManager").AddComponent<HRSceneManager>();
		}
		return mInstance;
	}
	public float mWarmingTextTime = 2f;											// 提示文字显示的秒数
	/// <summary>
	/// Built on the first ShowWaitingScene call and kept for reuse; later calls only toggle it.
	/// </summary>
	private GameObject mWaitingScene = null;
	// 品质颜色 0白 1绿 2蓝 3紫 4橙
	private static readonly Color[] mQualityColors = {
		new Color(1f, 1f, 1f), new Color(0.2f, 0.9f, 0.2f), new Color(0.2f, 0.6f, 1f), new Color(0.8f, 0.3f, 1f), new Color(1f, 0.6f, 0.1f)
	};

	/// <summary>
	/// 等待服务器返回时的遮罩
	/// </summary>
	public void ShowWaitingScene(bool flag){
		// Even a first call with false builds the label, then hides it.
		if(mWaitingScene == null){
			mWaitingScene = new GameObject("PanelWaiting");
			mWaitingScene.transform.parent = transform;
			mWaitingScene.AddComponent<UILabel>().text = PLocalization.Localize("UIPublicWaiting");
		}
		mWaitingScene.SetActive(flag);
	}
	/// <summary>
	/// 飘字提示，几秒后消失
	/// </summary>
	public void AddDisplayWarmingText(string text){
		// Each call makes its own label, so several messages can show at once, each removed on its
		// own timer.
		GameObject item = new GameObject("WarmingText");
		item.transform.parent = transform;
		item.AddComponent<UILabel>().text = text;
		StartCoroutine(RemoveWarmingText(item));
	}
	private IEnumerator RemoveWarmingText(GameObject item){
		// Example: added at Time.time 10 with 2 seconds, the label is destroyed on the first frame
		// at or after 12. Time.time is scaled game time.
		float endTime = Time.time + mWarmingTextTime;
		while(Time.time < endTime){
			yield return null;
		}
		Destroy(item);
	}
	public void SetPublicLabelColor(UILabel label, int quality){
		if(label != null){
			// Quality is clamped, so -1 gives white and 7 gives the index-4 colour.
			label.color = mQualityColors[ClampQuality(quality)];
		}
	}
	/// <summary>
	/// 图标精灵名为图片id，品质框精灵名由品质等级决定
	/// </summary>
	public void SetPublicIconImage(int id, UISprite main, int imageId, UISprite quality, int level, bool showQuality){
		if(main != null){
			main.spriteName = imageId.ToString();
		}
		if(quality != null){
			// Level 9 gives quality_4; when showQuality is false the frame sprite is disabled, not
			// removed.
			quality.spriteName = "quality_" + ClampQuality(level);
			quality.enabled = showQuality;
		}
	}
	/// <summary>
	/// Clamps to 0..4, the colour table's index range.
	/// </summary>
	private static int ClampQuality(int quality){
		return System.Math.Max(0, System.Math.Min(mQualityColors.Length - 1, quality));
	}
}
