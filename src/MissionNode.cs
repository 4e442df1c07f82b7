/*
 * Mission steps are laid out in the Unity transform hierarchy. Starting a node marks it active,
 * and a parent node also starts either its first child (sequential) or every child (parallel).
 * Completing a node marks it done, may complete a running parent, and then, if useJump is set,
 * starts a sibling chosen by jumpType. GetExData saves settings as named values, and SetExData
 * here reads back the node name and jump type.
 */
using UnityEngine;
using System.Collections.Generic;

public class MissionNode : EasyPrefabExData
{
	public enum JumpType
	{
		NEXT,	//下一步
		BACK,	//回退一步
		JUMP	//跳转
	}
	[Header("是否为父节点")]
	public bool isParent;
	[Header("是否为并行")]
	public bool isParallel;
	[Header("是否自动完成")]
	public bool isAutoComplete;
	[Header("完成时完成父节点")]
	public bool isCompleteParent;

	public bool isActive;
	public bool isComplete;
	/// <summary>
	/// Filled from the GameObject name in GetExData; the status suffixes set in MissionStart and
	/// MissionComplete are appended to it.
	/// </summary>
	public string nodeName = string.Empty;
	public JumpType jumpType;
	/// <summary>
	/// Sibling index under the same parent, used only when jumpType is JUMP; an index at or past
	/// the child count starts nothing.
	/// </summary>
	public int JumpTo;
	public bool useJump = true;//是否执行跳转
	public MissionType missionType;

	void Start()
	{
		MissionInit();
	}
	public override void GetExData()
	{
		base.GetExData();
		RegisterValue<JumpType>(jumpType,"jumpType");
		RegisterValue<int>(JumpTo,"JumpTo");
		RegisterValue<bool>(isParent,"isParent");
		RegisterValue<bool>(isParallel,"isParallel");
		RegisterValue<bool>(isAutoComplete, "isAutoComplete");
		RegisterValue<bool>(isCompleteParent,"isCompleteParent");
		nodeName = gameObject.name;
		RegisterValue<string>(nodeName,"nodeName");
		RegisterValue<bool>(useJump,"useJump");
	}
	public override void SetExData (List<EasyPrefabsStringData> list)
	{
		base.SetExData (list);
		// If several entries are named nodeName, the last one wins.
		for (int i = 0; i < list.Count; i++) {
			if(list[i].Name == "nodeName")
			{
				gameObject.name = list[i].value;
			}
		}
		for (int i = 0; i < list.Count; i++) {
			if(list[i].Name == "jumpType")
			{
				// A value matching no JumpType name leaves jumpType unchanged.
				if(list[i].value == JumpType.BACK.ToString()){
					jumpType = JumpType.BACK;
				}
				if(list[i].value == JumpType.JUMP.ToString()){
					jumpType = JumpType.JUMP;
				}
				if(list[i].value == JumpType.NEXT.ToString()){
					jumpType = JumpType.NEXT;	
				}
			}
		}
	}

	public virtual void MissionInit()
	{
		name = nodeName;
	}

	public virtual void MissionStart()
	{
		isActive = true;
		name = nodeName + "--Running...";

		//父节点逻辑
		if(isParent){
			// Only child 0 is started; later children start when earlier ones complete with a NEXT
			// jump.
			if(!isParallel){//如果是顺序执行
				if(transform.childCount >0){
					Transform tran = transform.GetChild(0);
					if(tran.GetComponent<MissionNode>() != null){
						tran.GetComponent<MissionNode>().MissionStart();
					}
				}
			}else{
				for(int i = 0;i < transform.childCount;i ++){
					Transform tran = transform.GetChild(i);
					if(tran.GetComponent<MissionNode>() != null){
						tran.GetComponent<MissionNode>().MissionStart();
					}
				}
			}
		}

		// This runs after the children are started, so an auto-completing parent is marked done
		// right away.
		if(isAutoComplete){
			MissionComplete();
		}
	}
	public virtual void MissionRestart()
	{
		isActive = true;
	}
	public virtual void MissionClose()
	{

	}

	/// <summary>
	/// Only deactivates the GameObject; the component and its state remain.
	/// </summary>
	public virtual void MissionDestroy(){
		gameObject.SetActive(false);
	}

	//当节点完成
	public virtual void MissionComplete()
	{
		name = nodeName + "--Done";
		isComplete = true;
		isActive = false;
		milaTor.Widget.UITween.HideTween("Ctrl",true);

		// The parent completes and runs its own jump before this node jumps, so both jumps can
		// start a step; a parent no longer running is not completed again.
		if(isCompleteParent){
			if(transform.parent.GetComponent<MissionNode>() != null && transform.parent.GetComponent<MissionNode>().isActive){
				transform.parent.GetComponent<MissionNode>().MissionComplete();
			}	
		}
		if(useJump)
			MissionJump();
	}

	//完成跳转
	public void MissionJump()
	{
		if (jumpType == JumpType.NEXT) {
			// For example, at sibling index 2 of 3 children, 3 > 3 is false, so the last node
			// starts nothing.
			if(transform.parent.childCount > transform.GetSiblingIndex() + 1){
				Transform tran = transform.parent.GetChild (transform.GetSiblingIndex () + 1);
				if(tran.GetComponent<MissionNode>() != null){
					tran.GetComponent<MissionNode>().MissionStart();
				}
			}
		}else if(jumpType == JumpType.BACK)
		{
			// The first child, at index 0, has no previous sibling to start.
			if(transform.GetSiblingIndex() > 0){
				Transform tran = transform.parent.GetChild (transform.GetSiblingIndex () - 1);
				if(tran.GetComponent<MissionNode>() != null){
					tran.GetComponent<MissionNode>().MissionStart();
				}
			}
		}else if(jumpType == JumpType.JUMP)
		{
			if(transform.parent.childCount >JumpTo ){
				Transform tran = transform.parent.GetChild (JumpTo);
				if(tran.GetComponent<MissionNode>() != null){
					tran.GetComponent<MissionNode>().MissionStart();
				}
			}
		}
	}
}
