using UnityEngine;

/// <summary>
/// Script of the "bootstrap" scene: initialises the game.
/// </summary>
public class Bootstrap : MonoBehaviour
{
	void Start()
	{
		SingletonManager<GlobalManager>.Get.Initialise();
		Debug.Log("Game ready");
	}
}
