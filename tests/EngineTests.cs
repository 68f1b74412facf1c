using System.Collections.Generic;
using System.IO;
using System.Reflection;
using UnityEngine;
using Xunit;

public class EngineTests
{
    private static long Field(DefenseVirus v, string name) =>
        (long)typeof(DefenseVirus).GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(v);

    // A game script on the frame loop: Start runs before its first Update, Update runs once a frame,
    // the sampling coroutine waits its 10 s (300 frames of 1/30 s) before starting a new window, and
    // Destroy takes the object away only at the end of the frame.
    [Fact]
    public void ScriptLivesThroughTheFrameLoop()
    {
        PlayerLoop.Reset();
        DefenseVirus.In = null;
        GameObject go = new GameObject("DefenseVirus");
        DefenseVirus virus = go.AddComponent<DefenseVirus>();
        Assert.Null(DefenseVirus.In);

        PlayerLoop.Frame();
        Assert.Same(virus, DefenseVirus.In);
        Assert.Equal(1, Field(virus, "mCount"));

        virus.PlayGo();
        Assert.Equal(0, Field(virus, "mCount"));
        PlayerLoop.Run(299);
        Assert.Equal(299, Field(virus, "mCount"));
        PlayerLoop.Run(5);
        Assert.True(Field(virus, "mCount") < 5);

        Object.Destroy(go);
        Assert.True(go != null);
        PlayerLoop.Frame();
        Assert.True(go == null);
        Assert.True(virus == null);
        Assert.False(virus);
    }

    // A view comes from its manifest with its inspector fields wired to blank children; the asset
    // itself does not run, and a copy's references point into the copy, not at the asset.
    [Fact]
    public void InstantiatedViewPointsIntoItsCopy()
    {
        PlayerLoop.Reset();
        string root = Path.Combine(Path.GetTempPath(), "engine-tests-" + Path.GetRandomFileName());
        Directory.CreateDirectory(Path.Combine(root, "UI", "Prefab"));
        File.WriteAllText(Path.Combine(root, "UI", "Prefab", "Light.prefab"), "{\"components\":[\"DirLight\"]}");
        string before = Application.resourcesRoot;
        Application.resourcesRoot = root;
        try
        {
            GameObject asset = Resources.Load("ui/prefab/light") as GameObject;
            Assert.NotNull(asset);
            DirLight prefab = asset.GetComponent<DirLight>();
            Assert.NotNull(prefab.template);
            Assert.Same(asset.transform, prefab.template.transform.parent);
            Assert.Null(GameObject.Find("Light"));

            GameObject copy = (GameObject)Object.Instantiate(asset);
            DirLight light = copy.GetComponent<DirLight>();
            Assert.Same(copy.transform.Find("template").gameObject, light.template);
            Assert.NotSame(prefab.template, light.template);
            Assert.Equal(0.5f, light.deltaTime);

            // OnEnable started the copy's coroutine: after a frame, one clone of the template every 0.5 s.
            PlayerLoop.Run(17);
            Assert.Equal(3, copy.transform.childCount);
            Assert.Equal(1, asset.transform.childCount);
        }
        finally
        {
            Application.resourcesRoot = before;
            Directory.Delete(root, true);
        }
    }

    private class Counted : MonoBehaviour
    {
        public readonly List<string> calls = new List<string>();
        private void Awake() { calls.Add("Base.Awake"); }
        private void Start() { calls.Add("Base.Start"); }
        private void Update() { calls.Add("Update"); }
        private void OnDisable() { calls.Add("OnDisable"); }
    }

    private class Hiding : Counted
    {
        private void Start() { calls.Add("Hiding.Start"); }
    }

    // Messages are found by name on the runtime type, most derived first, private ones included;
    // an inactive object gets no Awake until it is switched on, and no Update while off.
    [Fact]
    public void LifecycleUsesTheMostDerivedPrivateMethod()
    {
        PlayerLoop.Reset();
        GameObject go = new GameObject("h");
        go.SetActive(false);
        Hiding h = go.AddComponent<Hiding>();
        PlayerLoop.Frame();
        Assert.Empty(h.calls);

        go.SetActive(true);
        PlayerLoop.Frame();
        go.SetActive(false);
        PlayerLoop.Frame();
        Assert.Equal(new[] { "Base.Awake", "Hiding.Start", "Update", "OnDisable" }, h.calls);
    }
}
