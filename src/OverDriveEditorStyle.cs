/*
 * Serializable group of GUI label styles that stores text colors as data: red for scene names and
 * yellow for the level, wave, spawn point and background labels.
 */
using UnityEngine;

[System.Serializable]
public class OverDriveEditorStyle
{
    public int i = 1;

    public GUIStyle CurrentLevelNameStyle = new GUIStyle
    {
        normal = { textColor = Color.yellow }
    };

    public GUIStyle SceneNameStyle = new GUIStyle
    {
        normal = { textColor = Color.red }
    };

    public GUIStyle WaveNameStyle = new GUIStyle
    {
        normal = { textColor = Color.yellow }
    };

    public GUIStyle SpawnPoinNameStyle = new GUIStyle
    {
        normal = { textColor = Color.yellow }
    };

    public GUIStyle BGScene = new GUIStyle
    {
        normal = { textColor = Color.yellow }
    };
}
