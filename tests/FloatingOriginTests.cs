/*
 * Tests the floating origin with GameCoreStart's view transform as the tracked point. Once the
 * view is farther than the threshold from zero, every enabled FloatWithOrigin, world-space
 * particle and trail point is moved back by the view's offset and the accumulated origin grows by
 * it. Step advances frames, and the static origin lets positions convert between shifted and
 * absolute space.
 */
using BalsaCore.Sim.FloatingOriginBehaviours;
using UnityEngine;
using Xunit;

public class FloatingOriginTests : SceneTest
{
    /// <summary>
    /// Moves its object 200 units along x every Update, enough to pass the 100 threshold each
    /// frame.
    /// </summary>
    class Mover : MonoBehaviour { void Update() => transform.position += Vector3.right * 200; }

    static (FloatingOrigin, Transform) World()
    {
        var core = new GameObject("core").AddComponent<GameCoreStart>();
        var fo = new GameObject("origin").AddComponent<FloatingOrigin>();
        Set(fo, "threshold", 100f);
        // The view is itself a floater, so it is shifted back toward zero with everything else.
        core.viewTransform = Floater(Vector3.zero).transform;
        return (fo, core.viewTransform);
    }

    static FloatWithOrigin Floater(Vector3 pos)
    {
        var go = new GameObject();
        go.transform.position = pos;
        return go.AddComponent<FloatWithOrigin>();
    }

    [Fact]
    public void ViewPastThresholdShiftsWorldAndResetBringsItBack()
    {
        var (_, view) = World();
        var rock = Floater(new Vector3(10, 0, 0)).transform;
        Vector3d got = default;
        FloatingOrigin.OnOriginShift = (shift, origin) => got = origin;
        // (60, 0, 80) is exactly 100 from zero, so it stays put. At (60, 0, 81) the distance
        // exceeds 100 and a shift happens.
        view.position = new Vector3(60, 0, 80);
        Step();
        AssertNear(new Vector3(60, 0, 80), view.position);
        view.position = new Vector3(60, 0, 81);
        Step();
        AssertNear(Vector3.zero, view.position);
        // The rock at (10, 0, 0) minus the shift (60, 0, 81) gives (-50, 0, -81).
        AssertNear(new Vector3(-50, 0, -81), rock.position);
        AssertNear(new Vector3(60, 0, 81), (Vector3)got);
        // GetAbsoluteWPos adds the origin back, and GetWPos converts the other way.
        AssertNear(new Vector3(10, 0, 0), (Vector3)FloatingOrigin.GetAbsoluteWPos(rock.position));
        AssertNear(rock.position, FloatingOrigin.GetWPos(new Vector3d(10, 0, 0)));
        FloatingOrigin.ResetOrigin();
        AssertNear(Vector3.zero, (Vector3)FloatingOrigin.origin);
        // ResetOrigin zeroes the origin and moves floaters back by the old amount.
        AssertNear(new Vector3(10, 0, 0), rock.position);
    }

    [Fact]
    public void ShiftsAtTheChosenMomentUnlessBypassed()
    {
        var (fo, view) = World();
        view.gameObject.AddComponent<Mover>();
        Step();
        // At the default moment, the first frame's move to 200 is not shifted in that frame.
        Assert.Equal(0, FloatingOrigin.origin.x);
        Set(fo, "updateOn", UpdateMoment.LateUpdate);
        Step();
        // At LateUpdate, the 200 already there plus this frame's 200 is shifted in one go, giving
        // an origin of 400.
        Assert.Equal(400, FloatingOrigin.origin.x);
        Set(fo, "updateOn", UpdateMoment.FixedUpdate);
        Step(2);
        // At FixedUpdate, over two frames the view goes 0 then 200, and one shift of 200 brings
        // the origin to 600.
        Assert.Equal(600, FloatingOrigin.origin.x);
        Set(fo, "bypass", true);
        Step();
        Assert.Equal(600, FloatingOrigin.origin.x);
        // With bypass on, the view keeps moving to 400 and no shift happens.
        AssertNear(new Vector3(400, 0, 0), view.position);
    }

    [Fact]
    public void DisabledOrBypassedFloatersMissTheShift()
    {
        var (_, view) = World();
        var kept = Floater(Vector3.right);
        var follows = Floater(Vector3.right);
        var bypassed = Floater(Vector3.right);
        follows.shiftWhileDisabled = true;
        bypassed.SetBypass(true);
        // kept and follows are disabled. bypassed stays enabled but opts out.
        kept.enabled = follows.enabled = false;
        view.position = new Vector3(500, 0, 0);
        Step();
        // A disabled floater does not move during the shift, even with shiftWhileDisabled set.
        AssertNear(Vector3.right, follows.transform.position);
        AssertNear(Vector3.right, bypassed.transform.position);
        kept.enabled = follows.enabled = true;
        AssertNear(Vector3.right, kept.transform.position);
        // On enable, follows catches up on the missed 500 shift and kept does not.
        AssertNear(new Vector3(-499, 0, 0), follows.transform.position);
    }

    static ParticleSystem Particles(GameObject go, ParticleSystemSimulationSpace space)
    {
        var ps = go.AddComponent<ParticleSystem>();
        var main = ps.main;
        main.simulationSpace = space;
        // Each system starts with a single particle at (0, 1, 0).
        ps.SetParticles(new[] { new ParticleSystem.Particle { position = Vector3.up } }, 1);
        go.AddComponent<FloatingParticleFX>().pfx = ps;
        return ps;
    }

    [Fact]
    public void WorldParticlesAndTrailPointsFollowTheShift()
    {
        var (_, view) = World();
        var go = new GameObject();
        // Inactive while the components are wired so that they start together when it is
        // activated.
        go.SetActive(false);
        var world = Particles(go, ParticleSystemSimulationSpace.World);
        var trail = go.AddComponent<TrailRenderer>();
        trail.AddPosition(Vector3.up);
        trail.AddPosition(Vector3.one);
        Set(go.AddComponent<FloatingTrail>(), "trail", trail);
        var local = Particles(new GameObject(), ParticleSystemSimulationSpace.Local);
        go.SetActive(true);
        view.position = new Vector3(500, 0, 0);
        Step();
        var pts = new ParticleSystem.Particle[2];
        Assert.Equal(1, world.GetParticles(pts));
        // The world-space particle and both trail points move by -500 in x. The local-space system
        // is untouched and its FloatingParticleFX ends up disabled.
        AssertNear(new Vector3(-500, 1, 0), pts[0].position);
        local.GetParticles(pts);
        AssertNear(Vector3.up, pts[0].position);
        Assert.False(local.GetComponent<FloatingParticleFX>().enabled);
        var tp = new Vector3[3];
        Assert.Equal(2, trail.GetPositions(tp));
        AssertNear(new Vector3(-500, 1, 0), tp[0]);
        AssertNear(new Vector3(-499, 1, 1), tp[1]);
    }
}
