/*
 * Loads another scene and checks which objects survive. A root carrying DontDestroyOnLoad survives
 * together with its child. A marked object under an unmarked root is destroyed along with that
 * root.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class DontDestroyOnLoadTests : SceneTest
{
    [Fact]
    public void OnlyMarkedRootsSurviveASceneLoad()
    {
        var kept = new GameObject("kept");
        kept.AddComponent<DontDestroyOnLoad>();
        var child = new GameObject("child");
        child.transform.SetParent(kept.transform);
        var plain = new GameObject("plain");
        var nested = new GameObject("nested");
        nested.transform.SetParent(plain.transform);
        nested.AddComponent<DontDestroyOnLoad>();
        SceneManager.LoadScene("next");
        // Destroyed Unity objects compare as false, so these lines test survival directly.
        Assert.True(kept && child);
        Assert.False(plain || nested);
    }
}
