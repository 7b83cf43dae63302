using BalsaCore.Scenery;
using BalsaCore.Workshop;
using UnityEngine;
using Xunit;
using State = BalsaCore.Workshop.WorkshopExtObject.State;

public class WorkshopTests : SceneTest
{
    // A workshop at the origin, its build area, and a door 3 up when open.
    static (WorkshopBuilding, Transform, GameCoreStart) Scene(bool withPrefab = true)
    {
        var start = new GameObject("Core").AddComponent<GameCoreStart>();
        start.viewTransform = new GameObject("View").transform;
        start.playerTransform = new GameObject("Player").transform;
        var prefab = new GameObject("Interior");
        prefab.SetActive(false);
        if (withPrefab) start.workshopInteriorPrefab = prefab.AddComponent<WorkshopInterior>();
        var ws = new GameObject("Workshop").AddComponent<WorkshopBuilding>();
        ws.buildAreaTrigger = new GameObject("Area").AddComponent<Scn_BuildArea>();
        ws.buildAreaTrigger.gameObject.AddComponent<BoxCollider>();
        var door = new GameObject("Door").AddComponent<WorkshopExtObject>();
        door.Open = new State { localPosition = Vector3.up * 3, localRotation = Quaternion.identity, GOEnabled = true };
        door.Closed = new State { localRotation = Quaternion.identity, GOEnabled = true };
        ws.extObjects.Add(door);
        return (ws, door.transform, start);
    }

    [Fact]
    public void OpenMakesInteriorOnceDoorsTriggerCallbacks()
    {
        var (ws, door, start) = Scene();
        bool? changed = null;
        int thens = 0;
        ws.OnOpenStateChanged = open => changed = open;
        ws.SetOpenState(true, () => thens++);
        var interior = ws.Interior;
        Assert.Same(ws.transform, interior.transform.parent);
        Assert.True(interior.gameObject.activeSelf && !start.workshopInteriorPrefab.gameObject.activeSelf);
        AssertNear(Vector3.up * 3, door.localPosition);
        Assert.True(changed == true && thens == 1 && !ws.buildAreaTrigger.trigger.enabled);

        ws.SetOpenState(false, () => thens++);
        Assert.Same(interior, ws.Interior);
        Assert.False(interior.gameObject.activeSelf);
        AssertNear(Vector3.zero, door.localPosition);
        Assert.True(changed == false && thens == 2 && ws.buildAreaTrigger.trigger.enabled);
    }

    [Fact]
    public void NoPrefabWaitsEditModeMovesDoors()
    {
        var (ws, door, _) = Scene(withPrefab: false);
        int thens = 0;
        ws.SetOpenState(true, () => thens++);
        Assert.True(ws.IsOpen && thens == 0 && !ws.buildAreaTrigger.trigger.enabled);
        AssertNear(Vector3.zero, door.localPosition);
        UnityEditor.EditorApplication.isPlaying = false;
        ws.SendMessage("OnValidate");
        AssertNear(Vector3.up * 3, door.localPosition);
    }

    [Fact]
    public void ClosesWhenPlayerFarLooksAway()
    {
        var (ws, _, start) = Scene();
        ws.SetOpenState(true);
        start.playerTransform.position = new Vector3(15, 0, 0);
        start.viewTransform.rotation = Quaternion.LookRotation(Vector3.right);
        Step(10);
        start.playerTransform.position = new Vector3(30, 0, 0);
        start.viewTransform.rotation = Quaternion.LookRotation(Vector3.left);
        Step(10);
        Assert.True(ws.IsOpen);
        start.viewTransform.rotation = Quaternion.LookRotation(Vector3.right);
        Step(10);
        Assert.False(ws.IsOpen || ws.Interior.gameObject.activeSelf);
    }

    [Fact]
    public void FindNearestEarliestFirst()
    {
        Assert.Null(WorkshopBuilding.FindWorkshopExterior(Vector3.zero));
        var all = new WorkshopBuilding[3];
        for (int i = 0; i < 3; i++)
        {
            all[i] = new GameObject("Workshop").AddComponent<WorkshopBuilding>();
            all[i].transform.position = new Vector3(i < 2 ? 100 - 200 * i : 0, 0, i < 2 ? 0 : 50);
        }
        Assert.Same(all[2], WorkshopBuilding.FindWorkshopExterior(Vector3.zero));
        Assert.Same(all[0], WorkshopBuilding.FindWorkshopExterior(new Vector3(0, 0, -1000)));
    }

    [Fact]
    public void ExtObjectAnimatorTriggers()
    {
        var door = new GameObject("Door").AddComponent<WorkshopExtObject>();
        var anim = door.gameObject.AddComponent<Animator>();
        Set(door, "animator", anim);
        door.transform.localPosition = Vector3.one;
        door.Open = new State { useAnimation = true, animTriggerName = "Open", GOEnabled = true };
        door.Closed = new State { useAnimation = true, animTriggerName = "Close" };
        door.SetState(true);
        Assert.True(anim.GetBool("Open") && !anim.GetBool("Close") && door.open);
        AssertNear(Vector3.one, door.transform.localPosition);
        door.SetState(false);
        Assert.True(anim.GetBool("Close") && !anim.GetBool("Open") && !door.open && !door.gameObject.activeSelf);
        door.SetState(true);
        Assert.False(anim.GetBool("Close"));
    }

    [Fact]
    public void HangPosStraightDownWorldRotation()
    {
        var hook = new GameObject("Hook").AddComponent<WorkshopHangingCraft>();
        hook.transform.SetPositionAndRotation(new Vector3(1, 5, 2), Quaternion.Euler(30, 0, 0));
        hook.hang_length = 2;
        hook.craftRotation = Quaternion.Euler(0, 90, 0);
        AssertNear(new Vector3(1, 3, 2), hook.GetHangPosRot().pos);
        Assert.True(hook.GetHangPosRot().rot == hook.craftRotation);
    }
}
