using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Lays out a scene of the game's components as the Unity editor would: every root inactive until
/// Activate, prefabs left inactive, modules left for LevelBuilder to load. Modules run along z, one
/// point every PointSpacing, lanes laneWidth apart.
/// </summary>
public class DemoScene
{
    public const float PointSpacing = 2f;

    public readonly List<GameObject> roots = new List<GameObject>();
    public GameState gameState;
    public Transform player;
    public LevelBuilder levelBuilder;
    public ObstacleManager obstacleManager;
    public GameMessageManager messageManager;
    public PickupItemManager pickupItemManager;
    public Transform star;

    private float nextModuleZ;

    public DemoScene()
    {
        StandIn.Clear();

        gameState = Root("GameState").AddComponent<GameState>();
        gameState.levelObjectives.Add(new LevelObjective { type = ObjectiveType.stars });
        obstacleManager = Root("ObstacleManager", "ObstacleManager").AddComponent<ObstacleManager>();

        GameObject playerObject = Root("Player", "Player");
        player = playerObject.transform;
        player.position = new Vector3(0, 1, -2);
        playerObject.AddComponent<BoxCollider>().size = new Vector3(1, 2, 1);
        gameState.playerMotor = playerObject.AddComponent<CharacterMotor>();

        levelBuilder = Root("LevelBuilder").AddComponent<LevelBuilder>();
        levelBuilder.modulesOnScreen = 4;
        messageManager = Root("GameMessageManager").AddComponent<GameMessageManager>();

        star = MakeStar();
        pickupItemManager = Root("PickupItemManager").AddComponent<PickupItemManager>();
        pickupItemManager.itemBank.Add(star);
        pickupItemManager.itemOffset = new Vector3(0, 1, 0);
    }

    public GameObject Root(string name, string tag = "Untagged")
    {
        GameObject go = new GameObject(name) { tag = tag };
        go.SetActive(false);
        roots.Add(go);
        return go;
    }

    public static Transform Child(string name, Transform parent, Vector3 localPosition)
    {
        Transform child = new GameObject(name).transform;
        child.SetParent(parent, false);
        child.localPosition = localPosition;
        return child;
    }

    /// <summary>
    /// A star prefab: PickupItem and a trigger box on the root, its mesh's Renderer on a child.
    /// </summary>
    public static Transform MakeStar()
    {
        GameObject prefab = new GameObject("Star");
        prefab.SetActive(false);
        prefab.AddComponent<BoxCollider>().isTrigger = true;
        prefab.AddComponent<MoveToCharacter>().enabled = false;
        PickupItem item = prefab.AddComponent<PickupItem>();
        Transform mesh = Child("StarMesh", prefab.transform, Vector3.zero);
        mesh.gameObject.AddComponent<Renderer>();
        item.items = new Transform[] { mesh };
        return prefab.transform;
    }

    /// <summary>
    /// A module after the last one, with a PointSet of pointsPerLane points in each lane, for
    /// LevelBuilder to load.
    /// </summary>
    public LevelModule AddModule(string name, int pointsPerLane = 16)
    {
        GameObject module = new GameObject(name);
        module.SetActive(false);
        module.transform.position = new Vector3(0, 0, nextModuleZ);
        nextModuleZ += pointsPerLane * PointSpacing;

        foreach (Lane lane in new Lane[] { Lane.Left, Lane.Center, Lane.Right })
        {
            Transform points = Child(lane + "Points", module.transform, new Vector3((int)lane * 2.4f, 0, 0));
            points.gameObject.AddComponent<PointSet>().lane = lane;

            for (int i = 0; i < pointsPerLane; i++)
                Child("Point" + i, points, new Vector3(0, 0, i * PointSpacing)).gameObject.AddComponent<Point>();
        }

        levelBuilder.modules.Add(module.transform);
        return module.AddComponent<LevelModule>();
    }

    /// <summary>
    /// A module with a PatioModule and two hideable objects.
    /// </summary>
    public LevelModule AddPatio(string name, Vector3 allowedOffset)
    {
        LevelModule module = AddModule(name);
        module.allowedOffset = allowedOffset;
        module.hideableObjects = new GameObject[]
        {
            Child("Bench", module.transform, new Vector3(-4, 0, 2)).gameObject,
            Child("Planter", module.transform, new Vector3(4, 0, 28)).gameObject
        };
        module.gameObject.AddComponent<PatioModule>();
        return module;
    }

    /// <summary>
    /// An obstacle root on layer 11 occupying points from..to of a lane, with four item points above
    /// it.
    /// </summary>
    public Obstacle AddObstacle(LevelModule module, Lane lane, int from, int to)
    {
        PointSet points = module.Points(lane);
        int length = to - from + 1;
        GameObject root = Root("Obstacle");
        root.layer = 11;
        root.transform.position = (points.GetPointTransform(from).position + points.GetPointTransform(to).position) * 0.5f;
        root.AddComponent<BoxCollider>().size = new Vector3(2, 2, length * PointSpacing);

        Obstacle obstacle = root.AddComponent<Obstacle>();
        obstacle.dimensions = new Vector3(2, 2, length);
        for (int i = 0; i < 4; i++)
            obstacle.itemPoints.Add(Child("ItemPoint" + i, root.transform, new Vector3(0, 2, (i - 1.5f) * 1.5f)));

        for (int i = from; i <= to; i++)
        {
            points.GetPoint(i).pointActive = false;
            points.GetPoint(i).currentItem = root.transform;
        }

        module.obstacle = true;
        return obstacle;
    }

    public void Activate()
    {
        foreach (GameObject root in roots)
            root.SetActive(true);
    }

    /// <summary>
    /// Runs frames for the given seconds of game time, moving the player forward at speed as input
    /// and physics would.
    /// </summary>
    public void Run(float seconds, float speed = 12f)
    {
        for (float t = 0; t < seconds; t += Time.deltaTime)
        {
            player.position += Vector3.forward * (speed * Time.deltaTime);
            StandIn.Step();
        }
    }
}
