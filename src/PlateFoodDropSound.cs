/*
 * Plays the food-drop sound once per food object, the first time that object collides with this
 * plate.
 */
using UnityEngine;
using System.Collections.Generic;

public class PlateFoodDropSound : MonoBehaviour {

    /// <summary>
    /// Instance IDs of foods already sounded; the list only grows, so a food that bounces never
    /// replays the sound.
    /// </summary>
    private List<int> dropFoodIDs = new List<int>();

    private void OnCollisionEnter2D(Collision2D collision)
    {
        if (collision.gameObject.CompareTag(GlobalManager.TAG_FoodObj) &&
            !dropFoodIDs.Contains(collision.gameObject.GetInstanceID()))
        {
            dropFoodIDs.Add(collision.gameObject.GetInstanceID());
            SoundController.Instance.PlaySound(ESoundFX.FoodDrop);
        }
    }
}
