// Stand-in for the NGUI interface library: a small working replacement for the widgets, tweens,
// button messages, helpers and localization that the game uses. Nothing is drawn.
using System.Collections.Generic;
using UnityEngine;

public class UIWidget : MonoBehaviour
{
	public float alpha = 1f;
}

public class UILabel : UIWidget
{
	public string text = "";
}

public class UISprite : UIWidget
{
	public UIAtlas atlas;
	public string spriteName = "";
	public float fillAmount = 1f;
	public void ChangeSprite(string name) { spriteName = name; }
}

public class UIPanel : MonoBehaviour { }

public class UIAtlas : MonoBehaviour { }

public class UIImageButton : MonoBehaviour { }

public class UIButton : MonoBehaviour
{
	/// <summary>The hover (highlight) state, shown by the host.</summary>
	public bool isHovered;
	public void OnHover(bool isOver) { isHovered = isOver; }
}

/// <summary>On a click, sends functionName with the button to target, as a wired button does.</summary>
public class UIButtonMessage : MonoBehaviour
{
	public GameObject target;
	public string functionName = "OnClick";
	void OnClick() { target.SendMessage(functionName, gameObject, SendMessageOptions.DontRequireReceiver); }
}

/// <summary>Setting sliderValue sends functionName with the value to eventReceiver.</summary>
public class UISlider : MonoBehaviour
{
	public GameObject eventReceiver;
	public string functionName = "OnSliderChange";
	public float value = 1f;
	public float sliderValue
	{
		get { return value; }
		set
		{
			float v = Mathf.Clamp01(value);
			if (v == this.value) return;
			this.value = v;
			if (eventReceiver != null) eventReceiver.SendMessage(functionName, v, SendMessageOptions.DontRequireReceiver);
		}
	}
}

/// <summary>Runs on real time, so a tween ends while Time.timeScale is 0.</summary>
public abstract class UITweener : MonoBehaviour
{
	public enum Style { Once, Loop, PingPong }
	public Style style = Style.Once;
	public AnimationCurve animationCurve = new AnimationCurve(new Keyframe(0f, 0f, 0f, 1f), new Keyframe(1f, 1f, 1f, 0f));
	public float duration = 1f;
	public GameObject eventReceiver;
	public string callWhenFinished;
	public float tweenFactor;
	float direction = 1f;

	protected abstract void OnUpdate(float factor);

	void Update()
	{
		tweenFactor += direction * (duration > 0f ? Time.unscaledDeltaTime / duration : 1f);
		bool finished = false;
		if (style == Style.Loop && tweenFactor > 1f) tweenFactor -= 1f;
		else if (style == Style.PingPong && (tweenFactor > 1f || tweenFactor < 0f))
		{
			tweenFactor = tweenFactor > 1f ? 2f - tweenFactor : -tweenFactor;
			direction = -direction;
		}
		else if (tweenFactor >= 1f || tweenFactor <= 0f)
		{
			tweenFactor = Mathf.Clamp01(tweenFactor);
			finished = true;
		}
		OnUpdate(animationCurve.Evaluate(tweenFactor));
		if (finished)
		{
			enabled = false;
			if (eventReceiver != null && !string.IsNullOrEmpty(callWhenFinished))
				eventReceiver.SendMessage(callWhenFinished, this, SendMessageOptions.DontRequireReceiver);
		}
	}

	public void Play(bool forward)
	{
		direction = forward ? 1f : -1f;
		enabled = true;
	}
	/// <summary>Plays the other way from where the tween stands.</summary>
	public void Toggle() { Play(direction < 0f); }
	public void Reset()
	{
		tweenFactor = direction > 0f ? 0f : 1f;
		OnUpdate(animationCurve.Evaluate(tweenFactor));
	}

	/// <summary>Reuses the tween already on the object; its curve stays, its style is set to Once.</summary>
	public static T Begin<T>(GameObject go, float duration) where T : UITweener
	{
		T tween = go.GetComponent<T>() ?? go.AddComponent<T>();
		tween.duration = duration;
		tween.style = Style.Once;
		tween.tweenFactor = 0f;
		tween.direction = 1f;
		tween.enabled = true;
		return tween;
	}
}

public class TweenScale : UITweener
{
	public Vector3 from = Vector3.one, to = Vector3.one;
	protected override void OnUpdate(float factor) { transform.localScale = Vector3.Lerp(from, to, factor); }
	public static TweenScale Begin(GameObject go, float duration, Vector3 scale)
	{
		TweenScale tween = Begin<TweenScale>(go, duration);
		tween.from = go.transform.localScale;
		tween.to = scale;
		return tween;
	}
}

public class TweenAlpha : UITweener
{
	public float from = 1f, to = 1f;
	protected override void OnUpdate(float factor)
	{
		UIWidget widget = GetComponent<UIWidget>();
		if (widget != null) widget.alpha = Mathf.Lerp(from, to, factor);
	}
}

public static class NGUITools
{
	/// <summary>A copy of prefab under parent, at the parent's origin.</summary>
	public static GameObject AddChild(GameObject parent, GameObject prefab)
	{
		GameObject go = Object.Instantiate(prefab);
		go.transform.parent = parent.transform;
		go.transform.localPosition = Vector3.zero;
		go.transform.localRotation = Quaternion.identity;
		go.transform.localScale = prefab.transform.localScale;
		return go;
	}
	public static void Destroy(Object obj) { Object.Destroy(obj); }
	public static void SetActive(GameObject go, bool state) { go.SetActive(state); }
}

/// <summary>Reads a key = value language file from Resources.</summary>
public class Localization : MonoBehaviour
{
	public string currentLanguage = "English";
	Dictionary<string, string> values;

	public string Get(string key)
	{
		if (values == null)
		{
			values = new Dictionary<string, string>();
			TextAsset asset = Resources.Load(currentLanguage) as TextAsset;
			foreach (string line in asset.text.Split('\n'))
			{
				int eq = line.IndexOf('=');
				if (eq > 0) values[line.Substring(0, eq).Trim()] = line.Substring(eq + 1).Trim();
			}
		}
		string value;
		return values.TryGetValue(key, out value) ? value : key;
	}
}
