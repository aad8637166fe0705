using UnityEngine;

/// <summary>
/// Colours a unit's renderer: ChangeColor(0) is its own colour, 1-4 the colours array; Flash shows
/// white briefly and then returns to the current colour.
/// </summary>
public class MaterialFlash : MonoBehaviour
{
	public Renderer rend;
	public Color[] colors = { Color.red, Color.yellow, Color.green, Color.blue };
	public float flashTime = 0.1f;
	private bool hasOwn;
	private Color own;
	private int current;

	public void ChangeColor(int i)
	{
		// The own colour is read on first use, since NPC.OnEnable may run before this Awake would.
		if(!hasOwn)
		{
			own = rend.material.color;
			hasOwn = true;
		}
		current = i;
		rend.material.color = i == 0 ? own : colors[i - 1];
	}

	public void Flash()
	{
		rend.material.color = Color.white;
		CancelInvoke("Restore");
		Invoke("Restore", flashTime);
	}

	void Restore()
	{
		ChangeColor(current);
	}
}
