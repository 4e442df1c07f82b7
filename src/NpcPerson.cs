/*
 * Drives an NPC person in one of two modes chosen in Start by isStatic. A static person runs the
 * StateChange coroutine, which alternates the animator between a normal and a special bool,
 * optionally plays a sound, and can turn each frame to face the main camera. A moving person walks
 * along Curvy control points. Each frame it snaps to the ground by raycast, steps toward the
 * target and checks for arrival, and at segment ends it may rest for resetTime seconds.
 * SetDynamicState is the single place where moving-mode states are written to the animator. The
 * isNormal field is shared by both modes.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using AppDto;
using DarkTonic.MasterAudio;
using FluffyUnderware.Curvy;
using UnityEngine;

public class NpcPerson : MonoBehaviour
{
   public bool isStatic;
   public Animator animatorNpc;
   /// <summary>
   /// Lazily fetches the Animator from the same GameObject when none is assigned in the Inspector.
   /// </summary>
   public Animator AnimatorNpc
   {
      get
      {
         if (animatorNpc == null)
         {
            animatorNpc = gameObject.GetComponent<Animator>();
         }
         return animatorNpc;
      }
   }

   /// <summary>
   /// Pool of special-state bool names. It must be non-empty when isUseRandom is set, because
   /// keys[0] on an empty list throws.
   /// </summary>
   public List<string> keys;
   public string nowStateKey;
   public string normalStateKey;
   public bool isUseRandom;
   public bool isFaceToCamera;

   public bool useStateSound;
   public String soundname; 

#region 朝向camera逻辑
   private Vector3 faceVector3;

   private Camera mainCamera;

   /// <summary>
   /// Caches Camera.main, fetching it again only while the cache is null.
   /// </summary>
   private Camera MainCameraFace{
      get
      {
         if (mainCamera == null)
         {
            mainCamera = Camera.main;
         }

         return mainCamera;
      }
   }

   #endregion
   #region 静态人物逻辑
   [Header("静止人物参数:")]
   public float normalTime =10;
   /// <summary>
   /// Seconds the special state lasts before StateChange returns to normal. normalTime is the
   /// matching length of the normal state.
   /// </summary>
   public float specialTIme =2.5f;
   private bool isNormal = true;
/// <summary>
/// Toggles between states until the component is disabled. isNormal starts true, so the first pass
/// immediately plays the special state. After that, normal lasts normalTime and special lasts
/// specialTIme, for example 10 s and 2.5 s in turn.
/// </summary>
IEnumerator StateChange()
   {
      while (enabled)
      {
         if (isNormal)
         {
            if (isUseRandom)
            {
               // A new random key is drawn for each special phase. The normal phase then clears
               // whichever key was used.
               nowStateKey = keys[UnityEngine.Random.Range(0, keys.Count)];
            }
            if (useStateSound)
            {
               MasterAudio.PlaySound(soundname); 
            }
            // The normal bool is cleared before the special bool is set, so the animator never
            // sees both as true after this step.
            AnimatorNpc.SetBool(normalStateKey,false);
            AnimatorNpc.SetBool(nowStateKey, true);
            isNormal = false;
            yield return new WaitForSeconds(specialTIme);
         }
         else
         {
            AnimatorNpc.SetBool(normalStateKey,true);
            AnimatorNpc.SetBool(nowStateKey, false);
            isNormal = true;
            yield return new WaitForSeconds(normalTime);
         }
      }
     
   }
   #endregion
   #region 运动人物参数
   [Header("运动人物参数:")]
   public string walkingKey="IsWalking";
   public float personSpeed = 2;
   public float rotateSpeed =2;
   public bool isWalking = true;
   public float resetTime = 3f;
   #endregion
   public CurvySplineSegment targetCurvy;
   public PersonState npcState;
   //自动运动
   private Vector3 forwardDir;
   public bool isSpecial;
   [Range(0,1)]
   public float restChance;
   //运动中转换路点
   private bool flyForwardStart = true;
   /// <summary>
   /// Layers the ground raycast in Moving may hit.
   /// </summary>
   public LayerMask ground;
   
   #region 射线检测y坐标
   /// <summary>
   /// The ray starts offsetY above the person and runs rayDistance down. With the defaults, ground
   /// is found from 2 units above to 3 units below the pivot.
   /// </summary>
   public Vector3 offsetY = new Vector3(0,2,0);
   public float rayDistance = 5;
   private RaycastHit hitInfo;
   private Vector3 targetGroudPosition;
   #endregion
   
   

   private Vector3 forwardDirHor;
  
   
   void Start()
   {
      if (isStatic)
      {
         StartCoroutine(StateChange());
      }
      else
      {
         // Moving people start walking, which sets the walking, normal and special animator bools
         // together.
         SetDynamicState(PersonState.walking);
      }
   }
  

   void Update()
   {
      
      //动态人物哦
      if (!isStatic && npcState == PersonState.walking)
      {
         LookForwardHor();
         Moving();
         DetechTarget();
     
      }
      if (isStatic && isFaceToCamera)
      {
         // faceVector3.y is never assigned and stays 0, so the person only turns about the
         // vertical axis.
         faceVector3.x = (MainCameraFace.transform.position - transform.position).x;
         faceVector3.z = (MainCameraFace.transform.position - transform.position).z;
         transform.forward = faceVector3;
         
      }
   }


   //时刻朝向曲线的下一个点
   void LookForwardHor()
   {
      // Heading always ignores height, so the person stays upright on slopes.
      forwardDir = CalculateForwardDirHor(targetCurvy.transform.position - gameObject.transform.position,true);
      gameObject.transform.forward  = Vector3.Lerp(gameObject.transform.forward,forwardDir,Time.deltaTime*rotateSpeed);
   }
   /// <summary>
   /// 运动
   /// </summary>
   void Moving()
   {
     
      // Height is taken from the ground hit before stepping, which keeps feet on the surface. When
      // nothing is hit, the current height is kept.
      if (Physics.Raycast(gameObject.transform.position+offsetY,Vector3.down,out hitInfo,rayDistance,ground))
      {
         targetGroudPosition = transform.position;
         targetGroudPosition.y = hitInfo.point.y;
         transform.position = targetGroudPosition;
      }
      // Each step is min(deltaTime*personSpeed, 1). For example, speed 2 at 0.02 s gives 0.04
      // units per frame.
      transform.position = Vector3.MoveTowards(transform.position,transform.position+CalculateForwardDirHor(targetCurvy.transform.position - gameObject.transform.position,false),Time.deltaTime*personSpeed);
   }
  
   //检测目标点，为下一个曲线做准备
   void DetechTarget()
   {
      // Arrival radius is 1 unit, tighter than the helicopter's 2.
      if (Vector3.Distance(transform.position,targetCurvy.transform.position) < 1f)
      {
         if (flyForwardStart)
         {
            //检测是否是最后一个点
            if (targetCurvy.IsLastControlPoint)
            {
               //获取下一个目标
               targetCurvy = targetCurvy.GetComponent<TrafficPointInfo>().GetNextTarget();
               if (targetCurvy == null)
               {
                  Debug.LogError("The Pre Segement dont have trafficPointInfo or the list of nextsegements is null",gameObject);
               }
               // At segment ends only, a roll below restChance rests the person. StarWalking later
               // resumes the walk toward the target already picked above.
               if (restChance > UnityEngine.Random.Range(0f,1f))
               {
                  SetDynamicState(PersonState.rest);
                  StartCoroutine(StarWalking());
               }
               else
               {
                  SetDynamicState(PersonState.walking);
               }
            }
            else
            {
               targetCurvy = targetCurvy.NextControlPoint;
            }
         }
         else
         {
            // In backward travel, the first control point is the segment end that triggers the
            // handover.
            if (targetCurvy.IsFirstControlPoint)
            {
               //获取下一个目标
               targetCurvy = targetCurvy.GetComponent<TrafficPointInfo>().GetNextTarget();
               if (targetCurvy == null)
               {
                  Debug.LogError("The Pre Segement dont have trafficPointInfo or the list of nextsegements is null",gameObject);
               }
               if (restChance > UnityEngine.Random.Range(0f, 1f))
               {
                  SetDynamicState(PersonState.rest);
                  StartCoroutine(StarWalking());
               }
               else
               {
                  SetDynamicState(PersonState.walking);
               }
            }
            else
            {
               targetCurvy = targetCurvy.PreviousControlPoint;
            }
         }
      }
   }
   /// <summary>
   /// Waits resetTime seconds, then returns to walking through SetDynamicState so the animator
   /// bools change together.
   /// </summary>
   IEnumerator StarWalking()
   {
      yield return new WaitForSeconds(resetTime);
      SetDynamicState(PersonState.walking);

   }
   
   #region 工具函数
   //可选地将垂直分量置为0
   Vector3 CalculateForwardDirHor(Vector3 oldVector3,bool resetY = true )
   {
      forwardDirHor.x = oldVector3.x;
      if (resetY)
      {
         forwardDirHor.y = 0;  
      }
      else
      {
         forwardDirHor.y = oldVector3.y;  
      }
      
      forwardDirHor.z = oldVector3.z;
      return forwardDirHor.normalized;
   }
   #endregion
   /// <summary>
   /// Any collider entering the trigger reverses direction. GetPrePoint runs while moving forward,
   /// GetNextPoint while moving backward, and then the flag flips.
   /// </summary>
   private void OnTriggerEnter(Collider collider)
   {
      if (flyForwardStart)
      {
         GetPrePoint();
      }
      else
      {
         GetNextPoint();
      }

      flyForwardStart = !flyForwardStart;
      
   }

   public void GetNextPoint()
   {
      if (targetCurvy.IsLastControlPoint)
      {
         //获取下一个目标
         targetCurvy = targetCurvy.GetComponent<TrafficPointInfo>().GetNextTarget();
      }
      else
      {
         targetCurvy = targetCurvy.NextControlPoint;
      }
   }
   /// <summary>
   /// At the first control point, it asks TrafficPointInfo for the next target instead of stepping
   /// back.
   /// </summary>
   public void GetPrePoint()
   {
      if (targetCurvy.IsFirstControlPoint)
      {
         //获取下一个目标
         targetCurvy = targetCurvy.GetComponent<TrafficPointInfo>().GetNextTarget();
      }
      else
      {
         targetCurvy = targetCurvy.PreviousControlPoint;
      }
   }

   /// <summary>
   /// Sets exactly one of isWalking, isNormal and isSpecial for each state, then pushes all three
   /// to the animator. Because isNormal is shared, this also affects StateChange if both modes run.
   /// </summary>
   public void SetDynamicState(PersonState personState)
   {
      npcState = personState;
      switch (personState)
      {
         case PersonState.walking:
            isWalking = true;
            isNormal = false;
            isSpecial = false;
            break;
         case PersonState.stop:
            isWalking = false;
            isNormal = true;
            isSpecial = false;
            break;
         case PersonState.rest:
            isWalking = false;
            isNormal = false;
            isSpecial = true;
            // The random special key is picked before the SetBool calls below, so the new key is
            // the one switched on.
            if (isUseRandom)
            {
               nowStateKey = keys[UnityEngine.Random.Range(0, keys.Count)];
            }
            break;
            
      }
      AnimatorNpc.SetBool(walkingKey,isWalking);
      AnimatorNpc.SetBool(normalStateKey,isNormal);
      AnimatorNpc.SetBool(nowStateKey, isSpecial);
   }
   public enum PersonState
   {
      walking,
      stop,
      rest
   }

   
}
