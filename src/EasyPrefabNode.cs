/*
 * Builds a child hierarchy of prefab instances from a flat, depth-tagged list, and can capture an
 * existing hierarchy back into that list. LoadAsset destroys existing EasyPrefabNode children and
 * instantiates each nodeList entry under the latest node one level up, then applies its stored
 * local pose and extra data and pushes point data. GetNowData goes the other way: it walks the
 * current children into a tree and flattens it depth-first into nodeList, the order LoadAsset
 * expects. A static pivot transform, shared by all instances, is used to place new objects.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
  
public class EasyPrefabNode : MonoBehaviour
{
    /// <summary>
    /// Created on first use and reused by every EasyPrefabNode; each LoadAsset detaches it to the
    /// scene root when it finishes.
    /// </summary>
    static public Transform assetTargetPivot = null;
    /// <summary>
    /// When true, GetNowData and ReadFromTransfrom record this node but none of its descendants.
    /// </summary>
    public bool CreatBySelf = false;
    public string assetName = string.Empty;
    public bool AutoCreat = false;
    public string tag1 = string.Empty;
    public string tag2 = string.Empty;
    public string tag3 = string.Empty;
    /// <summary>
    /// Flat pre-order list in which each entry's depth says which ancestor it hangs under.
    /// </summary>
    public List<EasyPrefabNodeData> nodeList = new List<EasyPrefabNodeData>();


    void Start()
    {
        if (AutoCreat)
        {
            LoadAsset();
        }
    }

   


    public void LoadAsset()
    { 
        // Existing generated children are removed first so that repeated loads do not stack
        // duplicates; Destroy takes effect at the end of the frame.
        CleanNodes();  
        // targetList[d] holds the current parent for entries of depth d; index 0 is this
        // transform.
        List<Transform> targetList = new List<Transform>();
        targetList.Add(this.transform); 

        int depth = 0;
        for (int i = 0; i < nodeList.Count; i++)
        {
            if (this.nodeList[i].prefab == null)
            {
                Debug.LogError("Prafab :" + this.nodeList[i].name + " is null");
                continue;
            }

            // Example: depths 0,1,1,0,1 put A under this object, B and C under A, D under this
            // object and E under D. An entry may go at most one level deeper than the deepest
            // earlier entry, or the targetList index throws.
            depth = this.nodeList[i].depth;
            GameObject node = null;

            if (node == null)
            { 
                if (assetTargetPivot == null)
                {
                    assetTargetPivot = new GameObject(typeof(EasyPrefabNode).ToString() + "_LoadAssetPivot").transform;
                }

                // The pivot is parented and posed in local space so that its world position and
                // rotation, passed to Instantiate, place the object where the entry's local pose
                // puts it.
                assetTargetPivot.transform.parent = targetList[depth];
                assetTargetPivot.transform.localPosition = this.nodeList[i].position;
                assetTargetPivot.transform.localEulerAngles = this.nodeList[i].angle;
                assetTargetPivot.transform.localScale = this.nodeList[i].scale;


                node = UnityEngine.Object.Instantiate(this.nodeList[i].prefab, assetTargetPivot.position, assetTargetPivot.rotation);
                node.transform.parent = targetList[depth];
                node.transform.localScale = assetTargetPivot.localScale;
            }
            else
            {
                node.transform.parent = targetList[depth];
                node.transform.localPosition = this.nodeList[i].position;
                node.transform.localEulerAngles = this.nodeList[i].angle;
                node.transform.localScale = this.nodeList[i].scale;
            }
             
            this.nodeList[i].instance = node;
           


            // SetParent keeps the world position by default, so the local pose is reapplied
            // afterwards to make the final local transform match the entry exactly.
            node.transform.SetParent(targetList[depth]);

           

            node.transform.localPosition = this.nodeList[i].position;
            node.transform.localEulerAngles = this.nodeList[i].angle;
            node.transform.localScale = this.nodeList[i].scale;

            if (node.GetComponent<EasyPrefabExData>() != null)
            {
                node.GetComponent<EasyPrefabExData>().SetExData(this.nodeList[i].exData);
            }

            // Makes this node the parent for the following entries one level deeper, growing
            // targetList the first time that level is reached.
            if (targetList.Count <= (depth + 1))
            {
                targetList.Add(node.transform);
            }
            else
            {
                targetList[(depth + 1)] = node.transform;
            }
        }

        SetEasyPrefabPointData();

        // Detaching keeps the shared pivot out of generated hierarchies, which a later CleanNodes
        // would destroy along with it.
        if (assetTargetPivot != null)
        {
            assetTargetPivot.parent = null;
        }


    }

    public void GetNowData()
    {
        // Only direct children that carry EasyPrefabNode become depth-0 entries; other children
        // are ignored.
        List<EasyPrefabNodeDataTree> treeList = new List<EasyPrefabNodeDataTree>();
        for (int i = 0; i < this.transform.childCount; i++)
        {
            EasyPrefabNodeDataTree node = new EasyPrefabNodeDataTree();

            Transform child = this.transform.GetChild(i);
            if (child.GetComponent<EasyPrefabNode>() != null)
            {
                node.instance = child.gameObject;
                node.name = child.GetComponent<EasyPrefabNode>().assetName;
                node.position = child.localPosition;
                node.angle = child.localEulerAngles;
                node.scale = child.localScale;
                if (child.GetComponent<EasyPrefabExData>() != null)
                {
                    child.GetComponent<EasyPrefabExData>().GetExData();
                    node.exData = child.GetComponent<EasyPrefabExData>().dataList;
                }
                if (child.GetComponent<EasyPrefabNode>().CreatBySelf == false)
                {
                    ReadFromTransfrom(child, node);
                }
                treeList.Add(node);
            }
        }
        // nodeList is replaced rather than appended to, then refilled depth-first by
        // TreeDataToUseData.
        nodeList = new List<EasyPrefabNodeData>();
        TreeDataToUseData(treeList, 0);
    }

    /// <summary>
    /// Hands each entry's saved point data to the EasyPrefabPoint on its instance and calls
    /// SetData; TreeDataToUseData fills point data only for depth-0 entries.
    /// </summary>
    void SetEasyPrefabPointData()
    {
        for (int i = 0; i < this.nodeList.Count; i++)
        {
            if (nodeList[i].pointDataList.Count > 0)
            {
                EasyPrefabPoint pointer = nodeList[i].instance.GetComponent<EasyPrefabPoint>();
                if (pointer != null)
                { 
                    pointer.dataList = nodeList[i].pointDataList;
                    pointer.SetData();

                    
                }
            }
        }
    }

    /// <summary>
    /// Recursive counterpart of GetNowData for deeper levels; unlike the top level, it does not
    /// store the instance.
    /// </summary>
    void ReadFromTransfrom(Transform tram, EasyPrefabNodeDataTree parentNode)
    {
        for (int i = 0; i < tram.childCount; i++)
        {
            EasyPrefabNodeDataTree node = new EasyPrefabNodeDataTree();

            Transform child = tram.GetChild(i);
            EasyPrefabNode prefabNode = child.GetComponent<EasyPrefabNode>();
            if (prefabNode != null)
            {
                node.name = child.GetComponent<EasyPrefabNode>().assetName;
                node.position = child.localPosition;
                node.angle = child.localEulerAngles;
                node.scale = child.localScale;

                EasyPrefabExData exData = child.GetComponent<EasyPrefabExData>();
                if (exData != null)
                {
                    exData.GetExData();
                    node.exData = exData.dataList;
                }

                if (prefabNode.CreatBySelf == false)
                {
                    ReadFromTransfrom(child, node);
                }

                parentNode.list.Add(node);

            }

        }
    }

    /// <summary>
    /// Flattens the tree in pre-order: each node is added before its children at _depth+1, so a
    /// parent always comes before its descendants, as LoadAsset requires. isFirsrOfChild marks the
    /// first entry of every sibling list.
    /// </summary>
    void TreeDataToUseData(List<EasyPrefabNodeDataTree> _list, int _depth)
    {
        for (int i = 0; i < _list.Count; i++)
        {
            EasyPrefabNodeData node = new EasyPrefabNodeData();
            node.instance = _list[i].instance;
            node.name = _list[i].name;
            node.position = _list[i].position;
            node.angle = _list[i].angle;
            node.scale = _list[i].scale;
            node.prefab = _list[i].prefab;
            node.depth = _depth;
            node.exData = _list[i].exData;
            node.pointDataList.Clear();

            // Point data is captured only at depth 0, the only level whose tree nodes carry an
            // instance.
            if (_depth == 0)
            {
                 EasyPrefabPoint pointer = _list[i].instance.GetComponent<EasyPrefabPoint>();
                if (pointer != null)
                {
                    pointer.SaveData();
           
                    node.pointDataList.AddRange(pointer.dataList);
                }
            }

            if (i == 0)
            {
                node.isFirsrOfChild = true;
            }


            nodeList.Add(node);
            TreeDataToUseData(_list[i].list, _depth + 1);
        }
    }



    public void CleanNodes()
    {
        // Only children that carry an EasyPrefabNode are destroyed; all other children are kept.
        Transform[] list = new Transform[transform.childCount];
        for (int i = 0; i < transform.childCount; i++)
        {
            list[i] = transform.GetChild(i);
        }
        for (int i = 0; i < list.Length; i++)
        {
            Transform child = list[i];
            if (child.GetComponent<EasyPrefabNode>() != null)
            {
                Destroy(child.gameObject);
            } 
        }
    }

    /// <summary>
    /// GetNowData and ReadFromTransfrom record assetName as each entry's name.
    /// </summary>
    public void FreashAssetName()
    {
        assetName = this.gameObject.name;
    }
}
