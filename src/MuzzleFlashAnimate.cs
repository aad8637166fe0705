using UnityEngine;

/// <summary>
/// A gun's muzzle flash; the boss shows it by enabling fireRender while it shoots.
/// </summary>
public class MuzzleFlashAnimate : MonoBehaviour
{
	public Renderer fireRender;
}
