// Small working replacement of the NGUI widgets the project calls (UILabel, UISprite, UIInput,
// UIScrollView, UIEventListener) and of UICamera's click delivery.
using UnityEngine;

public class UILabel : MonoBehaviour
{
	public string text = string.Empty;
	public Color color = new Color(1, 1, 1);
}

/// <summary>Missing art is a blank placeholder: a sprite only holds its sprite name.</summary>
public class UISprite : MonoBehaviour
{
	public string spriteName = string.Empty;
}

public class UIInput : MonoBehaviour
{
	public string value = string.Empty;
	/// <summary>0 removes the limit.</summary>
	public int characterLimit = 16;
}

public class UIScrollView : MonoBehaviour
{
	private Vector3 mStartPosition;
	void Awake() { mStartPosition = transform.localPosition; }
	/// <summary>Scrolls back to the start.</summary>
	public void ResetPosition() { transform.localPosition = mStartPosition; }
}

public class UIEventListener : MonoBehaviour
{
	public delegate void VoidDelegate(GameObject go);
	public VoidDelegate onClick;

	public static UIEventListener Get(GameObject go)
	{
		UIEventListener listener = go.GetComponent<UIEventListener>();
		return listener != null ? listener : go.AddComponent<UIEventListener>();
	}

	void OnClick() { if (onClick != null) { onClick(gameObject); } }
}

public static class UICamera
{
	/// <summary>Delivers a click as NGUI's camera does: only to an object active in the hierarchy whose
	/// BoxCollider is enabled, as the message OnClick. Returns whether it was delivered.</summary>
	public static bool Click(GameObject go)
	{
		BoxCollider box = go.GetComponent<BoxCollider>();
		if (!go.activeInHierarchy || box == null || !box.enabled) { return false; }
		go.SendMessage("OnClick");
		return true;
	}
}

// Empty but for one internal type: a namespace without types does not reach another assembly.
namespace Vectrosity { internal class VectorLine { } }
