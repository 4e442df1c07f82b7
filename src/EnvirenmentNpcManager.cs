/*
 * Culls groups of environment objects by horizontal distance. Each EnvirenmentNpcItems registers
 * itself with the single instance. CheckItems measures each group's pivot against a target pivot,
 * which is the main camera by default, and activates only the groups within maxShowDistance. The
 * check runs every frame, or on a coroutine every updateTime seconds when isUseUpdate is false.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class EnvirenmentNpcManager : MonoBehaviour
{
    /// <summary>
    /// Set in Awake so that items registering in their Start can find the manager.
    /// </summary>
    static EnvirenmentNpcManager _instance;
    public List<EnvirenmentNpcItems> npcItemsList = new List<EnvirenmentNpcItems>();
    public Camera targetCamera;
    public Transform targetPivot;
    public float maxShowDistance = 100;

    Vector3 offset = Vector3.zero;

    public bool isUseUpdate = true;
    public float updateTime=1f;

    public static EnvirenmentNpcManager GetInstance()
    {
        return _instance;
    }

    void Awake ()
    {        
        _instance = this;
	}
	
    void Start()
    {        
        // The coroutine path is used only when the per-frame path is off; the two are never both
        // active.
        if(!isUseUpdate)StartCoroutine(UpdateCheck());
    }

	void Update ()
    {
        if (isUseUpdate)
        {
            if (_instance == null)
            {
                _instance = this;
            }
            CheckItems();
        }
	}

    IEnumerator UpdateCheck()
    {
        // Stops once the component is disabled, because enabled is read after each wait.
        while (enabled)
        {
            CheckItems();
            yield return new WaitForSeconds(updateTime);
        }
    }

    /// <summary>
    /// 检查所有场景中的NPC
    /// </summary>
    [ContextMenu("CheckItems")]
    public void CheckItems()
    {
        if (targetCamera == null)
        {
            targetCamera = Camera.main;
        }
        // Falls back from the explicit pivot to the camera; with neither available the check does
        // nothing.
        if (targetPivot == null && targetCamera!=null)
        {
            targetPivot = targetCamera.transform;
        }
        if (targetPivot == null)
        {
            return;
        }

        for (int i = 0; i < npcItemsList.Count; i++)
        {

            if (npcItemsList[i] == null)
            {
                // Destroyed groups are dropped, and the index steps back so the shifted-in element
                // is not skipped.
                npcItemsList.RemoveAt(i);
                i--;
                continue;
            }

            offset = targetPivot.transform.position - npcItemsList[i].pivot.position;
            // Height is ignored; for example, a pivot at (0,50,0) and an item at (60,0,80) give
            // distance 100, which is not under the default 100, so the item is hidden.
            offset.y = 0;
            ToggleItems(npcItemsList[i], offset.magnitude < maxShowDistance);
        }
    }

    /// <summary>
    /// 将NPC存放到管理器中
    /// </summary>
    /// <param name="item"></param>
    public void AddItem(EnvirenmentNpcItems item)
    {
        if (!npcItemsList.Contains(item))
        {
            // A missing pivot is filled in so that CheckItems can always read pivot.position.
            if (item.pivot == null)
            {
                item.pivot = item.transform;
            }
            npcItemsList.Add(item);
        }
    }

    /// <summary>
    /// 切换活动状态
    /// </summary>
    /// <param name="item"></param>
    /// <param name="flag"></param>
    public void ToggleItems(EnvirenmentNpcItems item,bool flag)
    {
        if (item == null)
        {
            return;
        }
        for (int i = 0; i < item.items.Count; i++)
        {
            ToggleItems(item.items[i],flag);
        }
    }

    /// <summary>
    /// 切换活动状态
    /// </summary>
    /// <param name="item"></param>
    /// <param name="flag"></param>
    static public void ToggleItems(GameObject item, bool flag)
    {
        // SetActive is only called when the state actually changes.
        if (item != null && item.activeSelf != flag)
        {
            item.SetActive(flag);
        }
    }
}
