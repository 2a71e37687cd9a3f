/*
 * Saves island outlines as numbered JSON files under the project's Resources/InitialPaths folder
 * and reads them back in number order. When saveOnTrigger is set, releasing the trigger key writes
 * the main player's island path to the first unused number. Pressing J or L steps a counter and
 * replaces the main island's path with the loaded path at that number. Loading stops at the first
 * missing number, so a gap hides every later file.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using ClipperLib;
using UnityEngine;

public class InitialPathManager : MonoBehaviour {
    public static InitialPathManager Instance;
    public KeyCode triggerKey = KeyCode.Space;
    public bool saveOnTrigger;
    float debugTime = 0;
    /// <summary>
    /// Path number for J/L browsing; it starts at 1, so the first L press loads file 2.
    /// </summary>
    int debugId = 1;

    void Awake() {
        Instance = this;
    }

    void Update() {
        if (saveOnTrigger && Input.GetKeyUp(triggerKey)) {
            var path = MainPlayerController.Instance.Island.Path;
            SavePath(path);
        }

        if (Input.GetKeyDown(KeyCode.J) || Input.GetKeyDown(KeyCode.L)) {
            debugTime = Time.time;
            if (Input.GetKeyDown(KeyCode.L)) debugId++;
            else debugId--;
            Debug.Log("PATH NUMBER = " + debugId);

            // Files are numbered from 1 and GetInitialPaths is zero-based, so path number N is at
            // N - 1. J below 1 or L past the last file indexes out of range.
            var path = GetInitialPaths()[debugId - 1];
            Island.Main.Path = path;
        }
    }

    string GetSavePath(int number) => Application.dataPath + "/Resources/InitialPaths/" + number + ".json";

    /// <summary>
    /// Probes 1.json, 2.json and so on until a name is free, so a save never overwrites; with 1 and
    /// 2 present the result is 3.json.
    /// </summary>
    string GetAvailableFilePath() {
        string path;
        int availableInt = 0;
        do {
            availableInt++;
            path = GetSavePath(availableInt);
        } while (File.Exists(path));

        return path;
    }

    /// <summary>
    /// Loads TextAssets named 1, 2, 3 and so on until one fails to load, then parses each one; if 1
    /// is absent the array is empty.
    /// </summary>
    public List<IntPoint>[] GetInitialPaths() {
        var pathsStr = new List<string>();

        var i = 1;
        while (true) {
            var asset = Resources.Load("InitialPaths/" + i) as TextAsset;
            if (asset == null) break;
            pathsStr.Add(asset.text);
            i++;
        }

        return pathsStr.Select(x => LoadPathFromJson(x)).ToArray();
    }

    List<IntPoint> LoadPathFromJson(string json) {
        var data = JsonUtility.FromJson<PathData>(json);
        // Each serialized point's x and y become one IntPoint, in stored order.
        return data.path.Select(x => new IntPoint(x.x, x.y)).ToList();
    }

    public void SavePath(List<IntPoint> path) {
        var json = JsonUtility.ToJson(new PathData(path));
        var pathString = GetAvailableFilePath();

        Debug.Log("Saving path at " + pathString);

        File.WriteAllText(pathString, json);
    }
}
