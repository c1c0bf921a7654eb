/*
 * Spawns and tracks the collectible pickups along the level and scores pickup streaks.
 * PopulateNewModule takes each queued LevelModule and either scatters items at random points in
 * every lane or lays rows along the current lane's linked points. The rows switch lanes around
 * obstacles and after maxItemsInARow, and items may also be placed on an obstacle's own item
 * points. Add records every spawned item with its parent so that FirstModuleUnloaded and
 * RemoveFromObstacle can clear them. The static streak fields are shared with PickupItem through
 * AddToStreak, and the CheckStreak coroutine pays out a streak once pickups stop.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public class PickupItemManager : WorldItemManager
{
    /// <summary>
    /// These statics are shared by all instances; PickupItem calls AddToStreak and reads
    /// audioPitch.
    /// </summary>
    public static int streakMinimum = 10;
    public static int streak;
    /// <summary>
    /// Seconds without a pickup after which CheckStreak closes the current streak.
    /// </summary>
    public static float streakTimer = 0.5f;
    public static float lastPickupTime;

    public static float maxAudioPitch = 2.0f;
    public static float audioPitchIncrement = 0.025f;
    public static float audioPitch = 1;

    public int maxPerModule = 20;
    public int maxItemsInARow = 10;
    public bool scatterItems;
    public int gapSize = 1;
    public int scatterDensity = 10;
    public bool allowItemsOnObstacles = true;

    public Lane currentLane;
    public Lane nextLane = Lane.Right;

    /// <summary>
    /// Starting lanes captured in Awake so that ResetItems can restore them.
    /// </summary>
    private Lane origCurrentLane;
    private Lane origNextLane;
    private int itemsInRow;

    /// <summary>
    /// Walk state for PopulateNewModule, kept in fields because SwitchLanes reads and changes it
    /// mid-walk.
    /// </summary>
    private PointSet pointSet;
    private int pointIndex;
    private int endAt;
    private Transform tr;
    private Point pt;
    private Transform obstacleTrans;
    private Obstacle obstacle;

    private LevelModule lastLoadedLevelModule;
    private Transform lastLoadedModule;
    /// <summary>
    /// Lane switches since the last active point; SwitchLanes gives up once this reaches laneCount.
    /// </summary>
    private int laneSwitchTries;
    private int laneCount;
    /// <summary>
    /// Items added to the module being filled; Add increments it and the row walk stops at
    /// maxPerModule.
    /// </summary>
    private int itemsPerModule;

    private GameState gameState;

    private GameMessageManager messageManager;
    private List<GameMessage> gameMessages = new List<GameMessage>();

    public Action OnPopulate;

    public override void Awake()
    {
        base.Awake();

        gameState = Singlet<GameState>.Instance;
        messageManager = Singlet<GameMessageManager>.Instance;

        int poolCount;

        if (itemBank.Count > 0)
        {
            // Sized before SetMaxPerModule lowers maxPerModule: with 5 modules on screen,
            // maxPerModule 20 and two bank items, each pool gets 5 * 20 / 2 = 50 objects.
            poolCount = Singlet<LevelBuilder>.Instance.modulesOnScreen * (Mathf.Min(maxPerModule, 19) + 1) / itemBank.Count;

            for (int i = 0; i < itemBank.Count; i++)
                CreateObjectPool(itemBank[i], poolCount);
        }

        for (int i = 0; i < milestones.Length; i++)
        {
            if (!milestones[i].isInstance)
                CreateObjectPool(milestones[i].item, 1, true);
        }

        SetMaxPerModule();

        // Lets items placed on an obstacle be cleared when ObstacleManager removes that obstacle.
        if (allowItemsOnObstacles)
            GameObject.FindGameObjectWithTag("ObstacleManager").GetComponent<ObstacleManager>().OnObstacleRemove += RemoveFromObstacle;

        // store the initial lane data
        origCurrentLane = currentLane;
        origNextLane = nextLane;

        if (Debug.isDebugBuild)
            Debug.Log("AWAKE IS PickupItemManager");

        // Runs for the manager's lifetime and checks once per frame.
        StartCoroutine(CheckStreak());

        // Registers for the ResetStarStreak notification, whose handler has the same name below.
        NotificationCenter.DefaultCenter.AddObserver(this, "ResetStarStreak");
    }

    void Start()
    {
        // delay loading so that the first item is spawned some distance in front of Rex
        delayLoading = 0.133f;
    }

    IEnumerator CheckStreak()
    {
        if (Debug.isDebugBuild)
            Debug.Log("PickupItemManager.CheckStreak Starts now");

        GameMessage displayPoints = null;

        // Reuses a message that GameMessageManager is no longer showing, and creates one only when
        // none is free.
        for (int i = 0; i < gameMessages.Count; i++)
        {
            if (!messageManager.IsMessageInUse(gameMessages[i]))
            {
                displayPoints = gameMessages[i];
                break;
            }
        }

        if (displayPoints == null)
        {
            displayPoints = CreateMessage();
            gameMessages.Add(displayPoints);
        }

        while (true)
        {
            // A streak closes once streakTimer seconds have passed since the last pickup, and this
            // repeats each idle frame, keeping streak at 0 and pitch at 1.
            if (lastPickupTime + streakTimer <= gameState.GetGameElapsedTime())
            {
                // Short streaks are dropped: with streakMinimum 10, a run of 12 shows +12 and adds
                // 12 to the score.
                if (streak >= streakMinimum)
                {
                    displayPoints.text = '+' + streak.ToString();
                    messageManager.DisplayMessage(displayPoints);

                    gameState.AddScore(streak);

                    // Both sides are compared as ushort, the type highestStreak is stored in.
                    if ((ushort)gameState.playStats.highestStreak < (ushort)streak)
                        gameState.playStats.highestStreak = (ushort)streak;
                }

                // reset the streak
                streak = 0;
                audioPitch = 1;
            }

            yield return null;
        }
    }

    public GameMessage CreateMessage()
    {
        return new GameMessage()
        {
            creationAt = GameMessageAnchor.Screen, anchorPoint = GameMessageAnchor.Screen,
            screenPosition = ScreenPosition.Middle, creationAtPoint = Vector3.zero,
            duration = 1f, textColor = new Color(0.38f, 0.95f, 1f),
            textCharacterSize = .04f,
            moveOffset = new Vector3(-.5f, 1f, 0)
        };
    }

    public override Transform[] Add(Transform parentModule, Transform item, Vector3 position, Quaternion rotation, int count = 1, bool createInstance = true)
    {
        Transform[] loadedObjects;

        if (createInstance)
        {
            // The instancer makes count copies; otherwise the passed item itself is placed and
            // count is not used.
            loadedObjects = instancer.CreateInstance(item, position, rotation, count);
        }
        else
        {
            loadedObjects = new Transform[1];
            loadedObjects[0] = item;
            loadedObjects[0].position = position;
            loadedObjects[0].rotation = rotation;
        }

        for (int i = 0; i < loadedObjects.Length; i++)
        {
            GameObject go = loadedObjects[i].gameObject;

            WorldItem worldItem = null;

            // GetComponentInChildren skips components on inactive objects, so an inactive object
            // is checked only for its own WorldItem.
            if (go.activeSelf)
                worldItem = loadedObjects[i].GetComponentInChildren<WorldItem>();
            else
                worldItem = loadedObjects[i].GetComponent<WorldItem>();

            if (worldItem != null)
            {
                // Every WorldItem found is put on layer 10.
                worldItem.gameObject.layer = 10;
                worldItem.parentModule = parentModule;
                // Adds the item's own offset on top of the requested position.
                loadedObjects[i].localPosition += worldItem.offset;
            }

            if (worldItem != null && worldItem.CanAdvanceParent())
            {
                advancingItems.Add(worldItem);
            }

            // Every spawned object is recorded with its parent, even one without a WorldItem, so
            // that removal by parent can find it.
            loadedItems.Add(loadedObjects[i]);
            itemParents.Add(parentModule);
            itemsGenerated++;
            itemsPerModule++;
        }

        return loadedObjects;
    }

    public override void PopulateNewModule()
    {
        for (int i = 0; i < moduleQueue.Count; i++)
        {
            itemsPerModule = 0;
            lastLoadedLevelModule = moduleQueue[i];
            lastLoadedModule = lastLoadedLevelModule.transform;
            AdvanceItems();

            PlaceMilestone(lastLoadedLevelModule);

            // there needs to be at least 1 bankable item in order to continue
            int itemBankCount = itemBank.Count;
            int rand = 0;

            // The milestone above is still placed when population is off, the cap is zero or the
            // bank is empty; only regular items are skipped.
            if (!populate || maxPerModule <= 0 || itemBankCount == 0) continue;

            if (scatterItems)
            {
                Transform modelTransform;
                Point point;
                Lane[] lanes = GetLanes();

                // With scatterDensity 10, randMax is 10 and each step moves 1 to 10 points; a
                // density above 100 gives 0, so every point is tried.
                int randMax = 100 / scatterDensity;

                for (int j = 0; j < lanes.Length; j++)
                {
                    pointSet = lastLoadedLevelModule.Points(lanes[j]);
                    if (pointSet == null) continue;
                    // The last point of each lane is never used when scattering.
                    endAt = pointSet.Count - 1;

                    int randPt = 0;

                    for (; randPt < endAt; randPt++)
                    {
                        modelTransform = pointSet.GetPointTransform(randPt);
                        point = pointSet.GetPoint(randPt);

                        if (point.pointActive)
                        {
                            if (itemBankCount > 1)
                            {
                                rand = UnityEngine.Random.Range(0, itemBankCount);
                            }

                            // rand stays 0 when the bank holds a single item.
                            Transform newPickup = Add(lastLoadedModule, rand, modelTransform.position + itemOffset, modelTransform.rotation);

                            // A point keeps the first item recorded on it, and later items do not
                            // replace it.
                            if (point.currentItem == null)
                                point.currentItem = newPickup;
                        }

                        // The integer Range excludes randMax, and the loop adds one more step on
                        // top.
                        randPt += UnityEngine.Random.Range(0, randMax);
                    }
                }
            }
            else
            {
                pointIndex = 0;
                // itemsInRow carries over between modules, so a row that hit its limit earlier
                // starts this module in a new lane when the module has an obstacle.
                if (itemsInRow >= maxItemsInARow && lastLoadedLevelModule.obstacle)
                {
                    if (!SwitchLanes()) continue;
                }
                else
                {
                    pointSet = lastLoadedLevelModule.Points(currentLane);

                    if (pointSet == null) continue;

                    endAt = pointSet.Count;

                    if (endAt <= 0) continue;

                    tr = pointSet.GetPointTransform(0);
                    pt = pointSet.GetPoint(0);
                }

                obstacleTrans = null;
                // The number of names in Lane caps the attempts made by SwitchLanes.
                laneCount = Enum.GetNames(typeof(Lane)).Length;

                // The walk ends when points run out, when the module cap is reached, or when
                // SwitchLanes fails.
                for (; pointIndex <= endAt;)
                {
                    if (pt == null) break;
                    if (itemsPerModule >= maxPerModule) break;

                    if (pt.pointActive)
                    {
                        // No item goes on this point when the next point is inactive and the side
                        // neighbour is inactive too (the left one in the Right lane, the right one
                        // in the Left lane); the walk still moves on.
                        bool skipSwitch = true;

                        // if the next point is not active then switch the player to the next lane to collect the items
                        if (pt.nextPoint != null && !pt.nextPoint.pointActive)
                        {
                            // if currentLane is Right then check to see if the left is not active too and switch lanes
                            if (currentLane == Lane.Right && pt.leftPoint != null && !pt.leftPoint.pointActive)
                            {
                                skipSwitch = false;
                            }
                            // if currentLane is Left then check to see if the right is not active too and switch lanes
                            else if (currentLane == Lane.Left && pt.rightPoint != null && !pt.rightPoint.pointActive)
                            {
                                skipSwitch = false;
                            }
                        }

                        if (skipSwitch)
                        {
                            // place the item held in the item bank
                            if (itemBankCount > 1)
                            {
                                rand = UnityEngine.Random.Range(0, itemBankCount);
                            }

                            Transform newPickup = Add(lastLoadedModule, rand, tr.position + itemOffset, tr.rotation);

                            if (pt.currentItem == null)
                                pt.currentItem = newPickup;

                            itemsInRow++;
                        }

                        if (pt.nextPoint != null)
                        {
                            tr = pt.nextTransform;
                            pt = pt.nextPoint;
                            pointIndex++;
                        }
                        else
                        {
                            // we've reached the end of the road
                            break;
                        }

                        // Reaching an active point clears the retry count, so each blocked stretch
                        // gets a fresh set of lane switches.
                        laneSwitchTries = 0;
                    }
                    // we hit an obstacle
                    else if (pt.currentItem != null && pt.currentItem != obstacleTrans)
                    {
                        // save reference to the obstacle root so we don't keep placing items on top of it
                        obstacleTrans = pt.currentItem;

                        // Once this obstacle is recorded, a later pass over the same point fails
                        // the check above and falls to the lane switch.
                        obstacle = obstacleTrans.GetComponent<Obstacle>();

                        // Items go on an obstacle only if it has item points and no active sub
                        // pieces, and only before any lane switch in this stretch.
                        if (obstacle != null && !obstacle.subPiecesActive && obstacle.itemPoints.Count > 0 && laneSwitchTries == 0)
                        {
                            if (obstacle.laneSpecificItemPoints)
                            {
                                for (int j = 0; j < obstacle.itemPoints.Count; j++)
                                {
                                    int count = 0;

                                    // Lane-specific groups are matched by a case-insensitive name
                                    // prefix; only the first group matching currentLane is used,
                                    // and its children become the item positions.
                                    if (obstacle.itemPoints[j].name.StartsWith(currentLane.ToString(), StringComparison.OrdinalIgnoreCase))
                                    {
                                        foreach (Transform item in obstacle.itemPoints[j])
                                        {
                                            count++;

                                            // count caps the items placed from one obstacle at
                                            // maxPerModule.
                                            if (count > maxPerModule) break;

                                            if (itemBankCount > 1)
                                            {
                                                rand = UnityEngine.Random.Range(0, itemBankCount);
                                            }

                                            // Parented to the obstacle instead of the module, so
                                            // RemoveFromObstacle can clear them with it.
                                            Add(obstacleTrans, rand, item.position + itemOffset, item.rotation);
                                        }
                                        break;
                                    }
                                }
                            }
                            else
                            {
                                int count = 0;

                                for (int j = 0; j < obstacle.itemPoints.Count; j++)
                                {
                                    count++;

                                    if (count > maxPerModule) break;

                                    if (itemBankCount > 1)
                                    {
                                        rand = UnityEngine.Random.Range(0, itemBankCount);
                                    }

                                    Add(obstacleTrans, rand, obstacle.itemPoints[j].position + itemOffset, obstacle.itemPoints[j].rotation);
                                }
                            }

                            // Counts the obstacle's depth plus 2 toward the row and moves the
                            // index past it; pt stays on the same point, so the next pass switches
                            // lanes from the advanced index.
                            itemsInRow += (int)obstacle.dimensions.z + 2;
                            pointIndex += (int)obstacle.dimensions.z + 2;

                            // Marks the obstacle so that RemoveFromObstacle knows it carries
                            // items.
                            obstacle.hasItems = true;
                        }
                    }
                    // switch lanes to avoid the obstacle
                    else
                    {
                        // Also reached when the inactive point holds nothing.
                        if (!SwitchLanes()) break;
                    }

                    // Only modules without an obstacle end a full row here; in others the row
                    // carries on until a blocked point forces a switch.
                    if (itemsInRow >= maxItemsInARow && !lastLoadedLevelModule.obstacle)
                    {
                        if (!SwitchLanes()) break;
                    }
                }
            }
        }

        // new items were placed in the module position
        // so clear the reference
        moduleQueue.Clear();

        if (OnPopulate != null)
            OnPopulate();
    }

    public override bool AddMilestone(LevelModule module, Lane theLane, int thePointIndex, Transform item, bool forcePlacement = false, bool createInstance = true)
    {
        PointSet points = module.Points(theLane);

        Transform tr = points.GetPointTransform(thePointIndex);
        Point point = points.GetPoint(thePointIndex);

        // With forcePlacement, an obstacle on an inactive point is removed through ObstacleManager
        // so the milestone can take its place.
        if (!point.pointActive && forcePlacement)
        {
            if (point.currentItem != null)
            {
                Obstacle obs = point.currentItem.GetComponent<Obstacle>();

                if (obs != null)
                {
                    ObstacleManager obsManager = GameObject.FindGameObjectWithTag("ObstacleManager").GetComponent<ObstacleManager>();
                    obsManager.Remove(point.currentItem);
                }
            }
        }

        Transform newMilestone = Add(module.transform, item, tr.position + itemOffset, tr.rotation, createInstance);

        if (point.currentItem == null)
            point.currentItem = newMilestone;

        // Reports success on every path.
        return true;
    }

    /// <summary>
    /// Alternates through Center. For example, with nextLane Right: Center to Right, then back to
    /// Center, then to the lane valued -Right.
    /// </summary>
    private bool SwitchLanes()
    {
        // Fails once every lane count's worth of switches has been tried since the last active
        // point.
        if (laneSwitchTries >= laneCount)
        {
            return false;
        }

        itemsInRow = 0;
        Lane switchFrom = currentLane;

        currentLane = nextLane;

        if (switchFrom == Lane.Center)
            nextLane = switchFrom;
        else
            nextLane = (Lane)(-(int)switchFrom);

        pointSet = lastLoadedLevelModule.Points(currentLane);

        if (pointSet == null)
            return false;

        endAt = pointSet.Count;

        pointIndex += gapSize; // make sure there is an empty spot before we start placing items

        // On a retry the index also skips the obstacle's depth, rounded up: from index 5 with
        // gapSize 1 and depth 2.3, the new lane starts at 9.
        if (laneSwitchTries > 0 && obstacle != null)
            pointIndex += Mathf.CeilToInt(obstacle.dimensions.z);

        // Fails when the jump runs past the end of the new lane.
        if (pointIndex >= endAt) return false;
        tr = pointSet.GetPointTransform(pointIndex);
        pt = pointSet.GetPoint(pointIndex);

        laneSwitchTries++;

        return true;
    }

    protected override void FirstModuleUnloaded()
    {
        // remove pickups from the previously active module
        Transform lastInactive = Singlet<LevelBuilder>.Instance.GetLastInactiveModule();

        // Hands the module that has just left to RemoveConsecutiveByParent, matching the parents
        // recorded by Add.
        RemoveConsecutiveByParent(lastInactive);
    }

    public static void AddToStreak()
    {
        streak++;
        lastPickupTime = Singlet<GameState>.Instance.GetGameElapsedTime();

        // Pitch climbs 0.025 per pickup from 1 and reaches 2 after about 40 pickups; after that it
        // steps down and up by one increment around the cap.
        if (audioPitch < maxAudioPitch)
        {
            audioPitch += audioPitchIncrement;
        }
        else
            audioPitch -= audioPitchIncrement;
    }
        
	public Transform[] Release(Vector3 origin, int numberOfStars = 0, Vector3 radius = new Vector3(), Transform moveTo = null, Transform parent = null)
    {
        // Returns null when no stars are requested.
        if (numberOfStars <= 0)
            return null;

        if (parent == null)
            parent = Singlet<LevelBuilder>.Instance.GetLastLoadedModule();

        // Always spawns the first bank item, numberOfStars copies in one call.
        Transform[] loadedObjects = Add(parent, 0, origin, Quaternion.identity, numberOfStars, true);

        for (int i = 0; i < numberOfStars; i++)
        {
            // Each copy is moved to a random local offset within plus or minus radius on each
            // axis.
            Vector3 pos = new Vector3(UnityEngine.Random.Range(-radius.x, radius.x), UnityEngine.Random.Range(-radius.y, radius.y), UnityEngine.Random.Range(-radius.z, radius.z));
            loadedObjects[i].localPosition += pos;

            if (moveTo != null)
            {
                MoveToCharacter moveChar = loadedObjects[i].GetComponentInChildren<MoveToCharacter>();

                if (moveChar != null)
                {
                    moveChar.character = moveTo.transform;
                    moveChar.enabled = true;
                    // Copies sent toward a character are moved by MoveToCharacter and put on layer
                    // 0.
                    loadedObjects[i].gameObject.layer = 0;
                }
            }
        }

        return loadedObjects;
    }

    public void SetMaxPerModule()
    {
        int levelID = gameState.activeLevelID;

        if (!gameState.HasLevelObjective(levelID, "stars") ||
            gameState.IsLevelObjectiveComplete(levelID, "stars"))
        {
            int count = gameState.GetLevelCompletedCount(levelID) + 1;

            if (Debug.isDebugBuild)
                Debug.Log("levelID: " + levelID + " completeCount: " + count);

            // Fewer items are placed on replays when the stars objective is absent or done: 20
            // with two completions becomes 20 / 3 = 6, and never below 1.
            maxPerModule /= count;

            if (maxPerModule < 1)
                maxPerModule = 1;
        }
    }

    public void RemoveFromObstacle(Obstacle theObstacle)
    {
        // does the item parent match the obstaclemanager's obstacle that was just removed?
        if (theObstacle.hasItems)
        {
            // Only obstacles flagged by PopulateNewModule are cleared, and the flag is dropped so
            // the clearing happens once.
            RemoveConsecutiveByParent(theObstacle.transform);
            theObstacle.hasItems = false;
        }
    }       

    public void ResetStarStreak()
    {
        // Only the pitch is reset; the streak count is left to CheckStreak.
        audioPitch = 1f;
    }

    public override void ResetItems()
    {
        base.ResetItems();

        // Returns the lane walk to its starting state so that a new run fills modules the way the
        // first run did.
        currentLane = origCurrentLane;
        nextLane = origNextLane;
        itemsInRow = 0;
        pointIndex = 0;
        endAt = 0;
        tr = null;
        pt = null;
        obstacleTrans = null;
        obstacle = null;
        lastLoadedLevelModule = null;
        lastLoadedModule = null;
        laneSwitchTries = 0;
        laneCount = 0;
        itemsPerModule = 0;
    }
}
