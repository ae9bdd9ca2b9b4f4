using UnityEngine;

/// <summary>
/// Sound effects that SoundController loads in Awake, one clip each.
/// </summary>
public enum ESoundFX
{
	Click,
	Cut1,
	Cut2,
	Cut3,
	Cut4,
	Failed,
	FoodDrop,
	GetItem,
	GameOver,
	SuccGood,
	SuccGreat,
	SuccExcellent
}
