/*
 * After a one-second delay, the script sorts the unused spawn positions by distance from the
 * user's car and spawns checkPointNumber checkpoints from the prefab, one every 0.2 seconds. Each
 * checkpoint copies the position and rotation of a spot taken from notUsedPositions, and that spot
 * moves to UsedPositions. Once no unused spot is left, the used ones are moved back and reused.
 * GetPositions, run from the context menu, fills the pool from child CheckPointPosition
 * components.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Promot;
using DG.Tweening;

public class FreeModeNodeManage : MonoBehaviour {

    public GameObject checkPointPrefab;
    public List<CheckPointPosition> notUsedPositions;
    public List<CheckPointPosition> UsedPositions;
    public int checkPointNumber = 5;

	void Start () {
        // The sort and spawning run one second after Start through DOTween, so the sort uses the
        // car's position at that moment.
        DOVirtual.DelayedCall(1, () =>
        {
            SortPositions(CarParkGameRule.single.userCar.transform.position);
            StartCoroutine(AddCheckPoints(checkPointNumber));
        });
	}

    /// <summary>
    /// With _number 3 this adds a checkpoint and waits 0.2 s, three times. Zero or a negative
    /// number adds none.
    /// </summary>
    public IEnumerator AddCheckPoints(int _number = 1)
    {
        int _addNumber = _number;
        while(_addNumber > 0)
        {
            _addNumber -- ;
            AddCheckPoint();
            yield return new WaitForSeconds(0.2f);
        }
    }

    public void AddCheckPoint()
    {
        Transform _position = GetRamdomPosition().transform;
        GuidePointNode _checkPoint = CopyObj(checkPointPrefab, transform).GetComponent<GuidePointNode>();
        _checkPoint.transform.position = _position.position;
        _checkPoint.transform.eulerAngles = _position.eulerAngles;
        // This restores the prefab's own scale, replacing the Vector3.one that CopyObj set.
        _checkPoint.transform.localScale = checkPointPrefab.transform.localScale;
        // MissionInit runs before MissionStart. In free mode, GuidePointNode's MissionInit returns
        // early and MissionStart only shows the view.
        _checkPoint.MissionInit();
        _checkPoint.MissionStart();
        // SumNode is called only when a NodeCalculate instance exists.
        if (NodeCalculate.GetInstance != null)
            NodeCalculate.GetInstance.SumNode();
    }

    [ContextMenu("GetPositions")]
    public void GetPositions()
    {
        // The list is cleared before refilling so that repeated runs do not add duplicates.
        notUsedPositions.Clear();
        notUsedPositions.AddRange(GetComponentsInChildren<CheckPointPosition>());
    }
    public CheckPointPosition GetRamdomPosition()
    {
        // With two or more unused spots this takes index 1, which after SortPositions is the
        // second-nearest. Sorted [A, B, C] gives B, then [A, C] gives C, then A.
        if(notUsedPositions.Count > 0)
        {
            CheckPointPosition _position;
            if (notUsedPositions.Count > 1) _position = notUsedPositions[1];
            else _position = notUsedPositions[0];
            notUsedPositions.Remove(_position);
            UsedPositions.Add(_position);
            return _position;
        }
        else
        {
            // When the unused list is empty, every used spot is moved back and the pick is
            // retried.
            notUsedPositions.AddRange(UsedPositions);
            UsedPositions.Clear();
            return GetRamdomPosition();
        }
    }
    public void SortPositions(Vector3 _UserPosition)
    {
        // The list is sorted in ascending order of distance from _UserPosition to each spot's
        // _position, so the nearest comes first.
        notUsedPositions.Sort((x, y) => Vector3.Distance(_UserPosition, x._position).CompareTo(Vector3.Distance(_UserPosition, y._position)));
    }

    public GameObject CopyObj(GameObject _obj, Transform _parent)
    {
        // The copy is parented, activated and given a zeroed local transform, so callers set its
        // world pose afterwards.
        GameObject _result = Instantiate<GameObject>(_obj);
        _result.transform.SetParent(_parent);
        _result.SetActive(true);
        _result.transform.localScale = Vector3.one;
        _result.transform.localPosition = Vector3.zero;
        _result.transform.localEulerAngles = Vector3.zero;
        return _result;
    }
}
