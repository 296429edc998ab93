/*
 * Acts as the registry for ring and fly item spawn points. Editor context menus collect child
 * makers in hierarchy order, number their names and point them back here. Start reads the current
 * boat and the per-boat spawn probabilities from LevelTimeManager. On trigger entry, makers call
 * CreateCircle or CreateFlyItem. Each roll is tested against its probability, points within
 * minPositionDistance of the boat are refused, and a created object is oriented and added to a
 * list. Makers compare that list's count to the level's target, and the Remove methods take
 * objects back out.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Linq;

public class CircleTriggerMakerManager : MonoBehaviour
{
    public GameObject circlePrefab;
    public GameObject flyItemPrefab;
    public float minPositionDistance;

    public DW_BoatController targetBoat;

    #region 环形式撞飞船的随机创建
    public float width;
    public float height;
    public float widthInterval;
    public float heightInterval;
    public float randomDistance;
    #endregion

    #region Circle
    public List<GameObject> circleList = new List<GameObject>();
    public bool circleTowardShipDirection = true;
    public float createCirclrProbability = 0.5f;
    public List<CircleTriggerMaker> triggerMakerList = new List<CircleTriggerMaker>();
    #endregion

    #region FlyItem
    public bool flyItemTowardShipDirection = true;
    public List<GameObject> flyItemList = new List<GameObject>();
    public float createFlyItemProbability = 0.5f;
    public List<FlyItemFreemodeMaker> flyItemFreemodeMakerList = new List<FlyItemFreemodeMaker>();
    #endregion

    private static CircleTriggerMakerManager _instance = null;
    public static CircleTriggerMakerManager GetInstance()
    {
        return _instance;
    }

    #region 获取所有子对象生成点

    [ContextMenu("GetCircleTriggerMakerList")]
    public void GetCircleTriggerMakerList()
    {
        triggerMakerList.Clear();
        triggerMakerList.AddRange(gameObject.GetComponentsInChildren<CircleTriggerMaker>());
        // The difference of sibling indices orders the makers as in the hierarchy. Indices 3 and 1
        // give +2, so b comes first.
        triggerMakerList.Sort((CircleTriggerMaker a, CircleTriggerMaker b) =>
        {
            return a.transform.GetSiblingIndex() - b.transform.GetSiblingIndex();
        });

        for (int index = 0; index < triggerMakerList.Count; ++index)
        {
            // Names are assigned after sorting, so CircleTriggerMaker1, 2 and so on follow
            // hierarchy order.
            triggerMakerList[index].name = typeof(CircleTriggerMaker).ToString() + (index + 1).ToString();
            triggerMakerList[index].triggermakerManager = this;
        }
    }

    [ContextMenu("GetFlyItemFreemodeMakerList")]
    public void GetFlyItemFreemodeMakerList()
    {
        flyItemFreemodeMakerList.Clear();
        flyItemFreemodeMakerList.AddRange(gameObject.GetComponentsInChildren<FlyItemFreemodeMaker>());
        flyItemFreemodeMakerList.Sort((FlyItemFreemodeMaker a, FlyItemFreemodeMaker b) =>
        {
            return a.transform.GetSiblingIndex() - b.transform.GetSiblingIndex();
        });

        for (int index = 0; index < flyItemFreemodeMakerList.Count; ++index)
        {
            flyItemFreemodeMakerList[index].name = typeof(FlyItemFreemodeMaker).ToString() + (index + 1).ToString();
            flyItemFreemodeMakerList[index].triggermakerManager = this;
        }
    }
    #endregion

    void Awake()
    {
        _instance = this;
    }

    public void Reset()
    {
        gameObject.name = typeof(CircleTriggerMakerManager).ToString();
    }

    // Use this for initialization
    void Start ()
    {
        targetBoat = DW_BoatController.GetSingle();
        // The probabilities in the Inspector are replaced at Start by the values LevelTimeManager
        // gives for the current boat.
        createCirclrProbability = LevelTimeManager.GetInstance().GetCreateCirclrProbability(Main.GetSingle().nowBoatIndex);
        createFlyItemProbability = LevelTimeManager.GetInstance().GetCreateFlyItemProbability(Main.GetSingle().nowBoatIndex);
    }
	
	// Update is called once per frame
	void Update ()
    {
		
	}

    public GameObject CreateCircle(Transform targetTriggerMaker)
    {
        GameObject retGameObject = null;
        // Random.Range over floats includes both ends. A probability of 1 therefore always passes,
        // and with 0.5 a roll of exactly 0.5 still creates a ring.
        if (UnityEngine.Random.Range(0f, 1f) <= createCirclrProbability)
        {
            // With minPositionDistance 20, a point 15 units from the boat produces nothing and
            // returns null.
            if ((targetTriggerMaker.position - targetBoat.transform.position).magnitude > minPositionDistance)
            {

                retGameObject = GameObject.Instantiate(circlePrefab);
                retGameObject.transform.position = targetTriggerMaker.position;
                retGameObject.transform.rotation = Quaternion.Euler(Vector3.up * UnityEngine.Random.Range(0,360));

                if (circleTowardShipDirection)
                {
                    // Zeroing y keeps the ring upright, and its forward then points horizontally
                    // from the boat toward the ring.
                    Vector3 direction = retGameObject.transform.position - DW_BoatController.GetSingle().transform.position;
                    direction.y = 0;
                    retGameObject.transform.forward = direction.normalized;
                }
                else
                {
                    // The integer overload of Random.Range excludes its upper bound, so the yaw is
                    // a whole degree from 0 to 359.
                    retGameObject.transform.rotation = Quaternion.Euler(Vector3.up * UnityEngine.Random.Range(0, 360));
                }
                circleList.Add(retGameObject);
            }
        }
        return retGameObject;
    }

    /// <summary>
    /// An object not in the list is ignored. The caller is still responsible for destroying it.
    /// </summary>
    public void RemoveCircle(GameObject targetCircle)
    {
        if (circleList.Contains(targetCircle))
        {
            circleList.Remove(targetCircle);
        }
    }

    public GameObject CreateFlyItem(Transform targetTriggerMaker)
    {
        GameObject retGameObject = null;
        if (UnityEngine.Random.Range(0f, 1f) <= createFlyItemProbability)
        {
            if ((targetTriggerMaker.position - targetBoat.transform.position).magnitude > minPositionDistance)
            {

                retGameObject = GameObject.Instantiate(flyItemPrefab);
                retGameObject.transform.position = targetTriggerMaker.position;

                if (flyItemTowardShipDirection)
                {
                    // Zeroing y keeps the item level, facing horizontally from the boat toward the
                    // spawn point.
                    Vector3 direction = retGameObject.transform.position - DW_BoatController.GetSingle().transform.position;
                    direction.y = 0;
                    retGameObject.transform.forward = direction.normalized;
                }
                else
                {
                    retGameObject.transform.rotation = Quaternion.Euler(Vector3.up * UnityEngine.Random.Range(0, 360));
                }

                flyItemList.Add(retGameObject);
            }
        }
        return retGameObject;
    }

    public void RemoveFlyitem(GameObject targetFlyItem)
    {
        if (flyItemList.Contains(targetFlyItem))
        {
            flyItemList.Remove(targetFlyItem);
        }
    }


    [ContextMenu("RandCircleTriggerMaker")]
    public void RandCircleTriggerMaker()
    {
        
    }
}
