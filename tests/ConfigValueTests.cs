/*
 * Tests the config values that parts read and write. Covers a moving transform's load, link and
 * rotation from rest, and round trips that keep fields whose keys are missing. Also covers how
 * model and component links resolve under a root, and the coordinate types' parsing, integer
 * arithmetic and containment.
 */
using System;
using BalsaCore;
using BalsaCore.Modules;
using BalsaCore.Modules.AeroSurface;
using UnityEngine;
using Xunit;

public class ConfigValueTests : SceneTest
{
    const CfgFields.CfgContext Ctx = CfgFields.CfgContext.Save;

    [Fact]
    public void MovingTransformLoadsLinksAndTurnsFromRest()
    {
        var part = new GameObject("part").transform;
        var flap = new GameObject("flap").transform;
        flap.SetParent(new GameObject("wing").transform);
        flap.parent.SetParent(part);
        var node = new ConfigNode();
        node.AddValue("transform", "wing/flap");
        node.AddValue("influence", 0.5f);
        node.AddValue("mirror", "1,0,-1");

        var mt = new MovingTransform();
        Assert.True(mt.DeltaRot == Quaternion.identity);
        mt.Load(node, Ctx);
        Assert.Same(flap, mt.transform.Init(part));
        flap.localRotation = Quaternion.Euler(0, 30, 0);
        // SetZero records the flap's 30° rest pose. DeltaRot is then the turn applied after that
        // pose: Inverse(rest) × current = Euler(20, 0, 0).
        mt.SetZero();
        flap.localRotation = Quaternion.Euler(0, 30, 0) * Quaternion.Euler(20, 0, 0);
        Assert.True(mt.DeltaRot == Quaternion.Euler(20, 0, 0));

        var saved = new ConfigNode();
        mt.Save(saved, Ctx);
        var back = new MovingTransform();
        back.Load(saved, Ctx);
        Assert.Equal(("wing/flap", 0.5f, new Vector3(1, 0, -1)), (back.transform.Write(), back.influence, back.mirrorAxis));
    }

    [Fact]
    public void PartIconFittingRoundTripsAndKeepsMissingKeys()
    {
        var fit = new PartIconFitting { center = new Vector3(0.1f, -2, 3), size = 2.5f, rotation = Quaternion.Euler(10, 20, 30), phase = 90 };
        var node = new ConfigNode();
        fit.Save(node, Ctx);
        var back = new PartIconFitting { size = 4 };
        back.Load(node, Ctx);
        Assert.Equal((fit.center, 2.5f, fit.rotation, 90f), (back.center, back.size, back.rotation, back.phase));
        back.Load(new ConfigNode(), Ctx);
        // An empty node changes nothing, so a missing key leaves the loaded 2.5 in place.
        Assert.Equal(2.5f, back.size);
    }

    [Fact]
    public void LinksResolveByAssignedObjectThenPathThenRoot()
    {
        var root = new GameObject("model").transform;
        var tip = new GameObject("tip").transform;
        tip.SetParent(new GameObject("arm").transform);
        tip.parent.SetParent(root);
        var light = tip.gameObject.AddComponent<Light>();
        var byRef = new ModelTransform { transform = tip };
        Assert.Same(tip, byRef.Init(root));
        Assert.Equal("arm/tip", byRef.Write());
        Assert.Same(root, new ModelTransform().Init(root));

        var compRef = new ModuleComponent { comp = light };
        Assert.Same(light, compRef.Init<Light>(root));
        Assert.Equal("arm/tip", ((IConfigValue)compRef).Write());
        var compPath = new ModuleComponent();
        ((IConfigValue)compPath).Parse("arm/tip");
        Assert.Same(light, compPath.Init<Light>(root));
        var atRoot = new ModuleComponent();
        // Arguments are evaluated left to right, so the root's Light exists before Init searches
        // for it.
        Assert.Same(root.gameObject.AddComponent<Light>(), atRoot.Init<Light>(root));
        // After resolving by path or at the root, comp holds the Transform where the Light was
        // found, while Init itself returns the Light.
        Assert.Equal(new Component[] { tip, root }, new[] { compPath.comp, atRoot.comp });
        var missing = new ModuleComponent();
        ((IConfigValue)missing).Parse("arm/none");
        Assert.Null(missing.Init<Light>(root));
    }

    [Fact]
    public void CoordParseRefusesTooFewOrBadFields()
    {
        // Assert.Throws requires the exact type, so the parsers must throw plain Exception and not
        // a subclass.
        Assert.Throws<Exception>(() => new Coord2().Parse("5"));
        Assert.Throws<Exception>(() => new Coord2().Parse("1,x"));
        Assert.Throws<Exception>(() => new Coord4().Parse("1,2,3"));
        Assert.Throws<Exception>(() => new Coord4().Parse("1,2,3,four"));
    }

    [Fact]
    public void CoordsRoundTripOperateAndContainInclusively()
    {
        var c2 = new Coord2();
        c2.Parse(new Coord2(-3, 7).Write());
        var c4 = new Coord4();
        c4.Parse(new Coord4(1, -2, 3, -4).Write());
        Assert.True(c2 == new Coord2(-3, 7) && c4 == new Coord4(1, -2, 3, -4));
        // Integer division truncates toward zero: -(-3, 5) = (3, -5), then / 2 = (1, -2), × 3 =
        // (3, -6), + (1, 1) = (4, -5) and - (0, 2) = (4, -7). Likewise, below, -3 / 2 = -1 and -9
        // / 2 = -4.
        Assert.True(-new Coord2(-3, 5) / 2 * 3 + new Coord2(1, 1) - new Coord2(0, 2) == new Coord2(4, -7));
        Assert.True(new Coord4(-3, 5, 7, -9) / 2 * 3 + new Coord4(1, 1, 1, 1) - new Coord4(0, 0, 0, 2) == new Coord4(-2, 7, 10, -13));
        // The top-left corner tl has the larger y, and both corners count as inside.
        Coord2 tl = new Coord2(0, 2), br = new Coord2(2, 0);
        foreach (var (x, y, inside) in new[] { (1, 1, true), (0, 2, true), (2, 0, true), (-1, 1, false), (3, 1, false), (1, 3, false), (1, -1, false) })
            Assert.Equal(inside, new Coord2(x, y).IsContained(tl, br));
    }
}
