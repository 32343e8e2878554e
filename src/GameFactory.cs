using UnityEngine;

/// <summary>
/// Creates what the scene scripts spawn. There is no art, so each is a blank placeholder object at
/// the given position. Texts and effects remove themselves after EffectLifetime seconds.
/// </summary>
public static class GameFactory
{
	public const float EffectLifetime = 2.0f;

	public static GameObject CreateTextGoodKill(Vector3 position)
	{
		return CreateEffect("TextGoodKill", position);
	}

	public static GameObject CreateTextDoubleKill(Vector3 position)
	{
		return CreateEffect("TextDoubleKill", position);
	}

	public static GameObject CreateTextTripleKill(Vector3 position)
	{
		return CreateEffect("TextTripleKill", position);
	}

	public static GameObject CreateTextMegaKill(Vector3 position)
	{
		return CreateEffect("TextMegaKill", position);
	}

	public static void CreatePickupEffect(Vector3 position)
	{
		CreateEffect("PickupEffect", position);
	}

	public static void CreateLavaBallExplosion(Vector3 position)
	{
		CreateEffect("LavaBallExplosion", position);
	}

	/// <summary>
	/// The enemy goes into GameModel.EnemiesList.
	/// </summary>
	public static void CreateEnemy(Vector3 position)
	{
		GameModel.AddEnemy(Create("Enemy", position).AddComponent<EnemyBase>());
	}

	private static GameObject CreateEffect(string name, Vector3 position)
	{
		GameObject effect = Create(name, position);
		Object.Destroy(effect, EffectLifetime);
		return effect;
	}

	private static GameObject Create(string name, Vector3 position)
	{
		GameObject placeholder = new GameObject(name);
		placeholder.transform.position = position;
		return placeholder;
	}
}
