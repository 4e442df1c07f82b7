/*
 * Flies an NPC helicopter along a chain of Curvy control points. Each frame in the fly state it
 * turns toward the current target point, moves toward it and checks for arrival. At the end of a
 * segment, TrafficPointInfo hands over the next target, and a random roll may pause the helicopter
 * for resetTime seconds. The direction of travel is held in flyForwardStart: it is true for
 * forward travel and false for backward travel. DetechTarget reads this flag, and OnTriggerEnter
 * flips it.
 */
using System.Collections;
using System.Collections.Generic;
using AppDto;
using FluffyUnderware.Curvy;
using NSFramework.Events;
using UnityEngine;
using UnityEngine.Events;

public class NpcHelicopter : MonoBehaviour
{
   /// <summary>
   /// Control point the helicopter is currently heading for. It is replaced on arrival or on
   /// trigger contact, and it must be set before flying starts.
   /// </summary>
   public CurvySplineSegment targetCurvy;
   public HelicopterState helicopterState;
   public float helicopterSpeed;
   public float rotateSpeed;
   /// <summary>
   /// Length of a rest in seconds. StartFly waits this long before flying again.
   /// </summary>
   public float resetTime = 3f;
   //自动运动
   private Vector3 forwardDir;
   //飞行与休息事件
   public UnityEvent FlyEvent;
   /// <summary>
   /// RestEvent fires when a rest begins, and FlyEvent fires when StartFly ends that rest.
   /// </summary>
   public UnityEvent RestEvent;
   //躲避
   private List<GameObject> barrier = new List<GameObject>();

   /// <summary>
   /// Scratch vector that CalculateForwardDirHor overwrites and normalizes on every call.
   /// </summary>
   private Vector3 forwardDirHor;
   //运动中转换路点
   private bool flyForwardStart = true;
   /// <summary>
   /// When true, the heading ignores height, so the nose stays level while climbing or descending.
   /// Movement itself always uses the full 3D direction.
   /// </summary>
   public bool isUseHor = true;
   private bool isCanChangeDirection = true;
   [Range(0,1)]
   public float restChance;
   void Start()
   {
        
   }

   void Update()
   {
       // Only the fly state moves the helicopter. During a rest, Update does nothing until
       // StartFly sets the state back to fly.
       if (helicopterState == HelicopterState.fly)
       {
           Flying();
       }
   }

   #region 生命周期函数
   //飞行
   void Flying()
   {
       if (targetCurvy == null)
       {
           Debug.LogError("The Helicopter dont have target",gameObject);
       }
       // Turning comes before moving and arrival checks come last, so a target swapped in
       // DetechTarget is first used on the next frame.
       LookForwardHor();
       Moving();
       DetechTarget();
   }
   //躲避
   void Avoiding()
   {
       if (barrier == null || barrier.Count <= 0)
       {
           return;
       }
       else
       {
           if (barrier.Count >= 2)
           {
               transform.position = transform.position;
           }
           else
           {
               transform.position = Vector3.MoveTowards(transform.position,transform.position+Vector3.up,Time.deltaTime*helicopterSpeed);
           }
          
       }
     
   }

   #endregion
   //时刻朝向曲线的下一个点
   void LookForwardHor()
   {
       forwardDir = CalculateForwardDirHor(targetCurvy.transform.position - gameObject.transform.position,isUseHor);
       // Lerp covers a fraction of the remaining turn each frame. With rotateSpeed 2 at 50 fps,
       // that is 4% of the way, which gives a smooth curve instead of a snap.
       gameObject.transform.forward  = Vector3.Lerp(gameObject.transform.forward,forwardDir,Time.deltaTime*rotateSpeed);
   }
  /// <summary>
  /// 运动
  /// </summary>
   void Moving()
   {
       // The goal is one unit ahead along the normalized direction, so each step is
       // min(deltaTime*speed, 1). For example, speed 10 at 0.02 s gives a step of 0.2 units.
       transform.position = Vector3.MoveTowards(transform.position,transform.position+CalculateForwardDirHor(targetCurvy.transform.position - gameObject.transform.position,false),Time.deltaTime*helicopterSpeed);
   }
  
   //检测目标点，为下一个曲线做准备
   void DetechTarget()
   {
       // Arrival radius is 2 units. A step larger than this could skip past the point.
       if (Vector3.Distance(transform.position,targetCurvy.transform.position) < 2f)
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

                   // A rest is rolled only when a segment hands over. Intermediate control points
                   // are passed without pausing.
                   if (restChance > Random.Range(0f,1f))
                   {
                       RestEvent?.Invoke();
                       helicopterState = HelicopterState.rest;
                       StartCoroutine(StartFly());
                   }
                   else
                   {
                       helicopterState = HelicopterState.fly;
                   }
               }
               else
               {
                   // Going forward, the helicopter moves to the next point of the same spline. The
                   // backward branch below mirrors this with IsFirstControlPoint and
                   // PreviousControlPoint.
                   targetCurvy = targetCurvy.NextControlPoint;
               }
           }
           else
           {
                 if (targetCurvy.IsFirstControlPoint)
               {
                   //获取下一个目标
                   targetCurvy = targetCurvy.GetComponent<TrafficPointInfo>().GetNextTarget();
                   if (targetCurvy == null)
                   {
                       Debug.LogError("The Pre Segement dont have trafficPointInfo or the list of nextsegements is null",gameObject);
                   }
                   if (restChance > Random.Range(0f,1f))
                   {
                       RestEvent?.Invoke();
                       helicopterState = HelicopterState.rest;
                       StartCoroutine(StartFly());
                   }
                   else
                   {
                       helicopterState = HelicopterState.fly;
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
   /// Coroutine that ends a rest. It starts from DetechTarget after the state has been set to rest.
   /// </summary>
   IEnumerator StartFly()
   {
       yield return new WaitForSeconds(resetTime);
       FlyEvent?.Invoke();
       helicopterState = HelicopterState.fly;

   }
   
          
   #region 工具函数
   //可选地将垂直分量置为0
   Vector3 CalculateForwardDirHor(Vector3 oldVector3,bool resetY = true )
   {
       // For example, (3,4,0) with resetY gives (3,0,0), which normalizes to (1,0,0). If the input
       // is zero, Unity's normalized returns a zero vector.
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
   /// Any collider entering the trigger reverses travel. The target is switched to the neighbouring
   /// point behind, then the flag is toggled, so GetPrePoint is chosen while moving forward.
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
       isCanChangeDirection = false;
   }

   private void OnTriggerExit(Collider collider)
   {
      
   }

   /// <summary>
   /// Steps to the following point, or asks TrafficPointInfo at a segment end. Unlike DetechTarget,
   /// it rolls no rest and logs no missing target.
   /// </summary>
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
   /// Update reacts only to fly, so any other value halts movement.
   /// </summary>
   public enum HelicopterState
   {
       fly,
       avoid,
       rest
   }
}
