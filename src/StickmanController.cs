using UnityEngine;

/// <summary>
/// The player. It hands itself to GameModel.Player, which the scene scripts read.
/// </summary>
public class StickmanController : MonoBehaviour
{
	void Awake()
	{
		GameModel.Player = this;
	}
}
