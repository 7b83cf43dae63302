using System.Collections.Generic;
using System.Linq;
using BalsaCore.Peeps;
using UnityEngine;
using Xunit;

public class PeepTests : SceneTest
{
    static List<GameObject> Group(int n) => Enumerable.Range(0, n).Select(i => new GameObject("part" + i)).ToList();

    static List<Renderer> Renderers(int n) => Enumerable.Range(0, n).Select(i =>
    {
        var r = new GameObject("r" + i).AddComponent<SkinnedMeshRenderer>();
        r.sharedMaterials = new[] { new Material(Shader.Find("Standard")), new Material(Shader.Find("Standard")) };
        return (Renderer)r;
    }).ToList();

    [Fact]
    public void RandomizeOnStartPicksOneOfEachAndColours()
    {
        var go = new GameObject("peep");
        go.SetActive(false);
        var p = go.AddComponent<PeepRandomizer>();
        p.heads = Group(3); p.bodies = Group(2); p.hats = Group(0); p.glasses = Group(1);
        p.renderersBodyParts = Renderers(2);
        p.renderersClothing = Renderers(2);
        p.bodyColourRange = new Gradient();
        p.bodyColourRange.SetKeys(new[] { new GradientColorKey(Color.black, 0), new GradientColorKey(Color.red, 1) },
            new[] { new GradientAlphaKey(1, 0) });
        go.SetActive(true);
        Random.InitState(5);
        Step();

        foreach (var g in new[] { p.heads, p.bodies, p.glasses })
            Assert.Single(g, o => o.activeSelf);
        var body = p.renderersBodyParts.SelectMany(r => r.materials).Select(m => m.color).ToList();
        Assert.All(body, c => Assert.True(c == body[0]));
        Assert.True(body[0].g == 0 && body[0].b == 0 && body[0].r > 0);
        var clothes = p.renderersClothing.SelectMany(r => r.materials).Select(m => m.color).ToList();
        Assert.Equal(4, clothes.Distinct().Count());
        Assert.All(clothes, c => Assert.Equal(1f, c.a));

        var picks = p.heads.Concat(p.bodies).Select(o => o.activeSelf).ToList();
        Random.InitState(5);
        p.Randomize();
        Assert.Equal(picks, p.heads.Concat(p.bodies).Select(o => o.activeSelf));
        Assert.Equal(clothes, p.renderersClothing.SelectMany(r => r.materials).Select(m => m.color));
    }
}
