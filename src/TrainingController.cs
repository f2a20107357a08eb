/*
 * Sets the selectable range and restores a saved selection before the base scroll controller
 * starts.
 */
using UnityEngine;

[AddComponentMenu("Menu/Training Control")]
public class TrainingController : NavScrollController 
{
    protected override void Start()
    {
        lastIndex = levelList.Length - 1;
        if (PlayerPrefs.HasKey("TrainingLevelIndex")) {
            // With a saved index of 30 and 10 levels, this gives min(max(6, 0), 9) = 6.
            selectIndex = Mathf.Min(Mathf.Max(PlayerPrefs.GetInt("TrainingLevelIndex") - 24, 0), lastIndex);
        }
        base.Start();
    }
}
