// The scene layout: what the engine would load from a scene file, as prefab roots placed by one method that the start and the tests share.
using UnityEngine;

public static class Scenes
{
    public const string FirstScene = "SmallIsland";

    // The islands: the boat and the portal of each lead to the other.
    public static readonly string[] Islands = { "SmallIsland", "BigIsland" };

    // Loads the first scene, as the engine does at start-up.
    public static void Start(string scene = FirstScene)
    {
        EngineLoop.SceneLayout = Layout;
        EngineLoop.LoadScene(scene);
    }

    // Lays out the roots of a scene: every island scene has the same roots; the menu scene shows its background and the main
    // menu panel. The UI root and the log viewer outlive a scene load.
    public static void Layout(string scene)
    {
        if (UIRoot.list.Count == 0)
        {
            Place("Scene/UIRoot");
        }
        if (Object.FindObjectOfType<Reporter>() == null)
        {
            Place("Scene/Reporter");
        }
        Place("Scene/FullScreenOption");
        if (scene == "MainMenuScene")
        {
            Place("Scene/MainMenu");
            Assets.Scripts.UI.MainMenuControllers.UiMenuPanel.ShowPanel(Assets.Scripts.UI.MainMenuControllers.UiMenuPanel.MainMenuPrefabPath);
            return;
        }
        foreach (string root in new[] { "GameManager", "Player", "WorldController", "Terrain", "Markers", "Innos", "Scenery", "Island", "ResourceZones", "Habitats", "Enemies" })
        {
            Place("Scene/" + root);
        }
        string otherIsland = scene == Islands[0] ? Islands[1] : Islands[0];
        GameObject.Find("Boat").GetComponent<BoatInteractive>().IslandName = otherIsland;
        GameObject.Find("Portal").GetComponent<PortalInteractive>().IslandName = otherIsland;
    }

    private static GameObject Place(string path)
    {
        var prefab = Resources.Load<GameObject>(path);
        var go = (GameObject)Object.Instantiate(prefab);
        go.name = prefab.name;
        return go;
    }
}
