/*
 * Moves a clock hand around in ticks: each tick waits, then rotates clockwise by 360/divisions
 * degrees along tickAnimation over animationDuration seconds, then starts the next tick.
 */
using System.Collections;
using UnityEngine;

public class ClockPointer : MonoBehaviour
{
   [SerializeField] private AnimationCurve tickAnimation;
   [SerializeField] private float animationDuration;
   [SerializeField] private int divisions;
   [SerializeField] private float timeToFullCircle;
   private RectTransform rect;
   private float stepAngleAmount;
   private float waitTime;
   
   private void OnEnable()
   {
      rect = GetComponent<RectTransform>();

      // If the ticks alone take longer than a full circle, the circle is stretched to fit them.
      if (animationDuration * divisions > timeToFullCircle)
      {
         timeToFullCircle = animationDuration * divisions;
      }

      stepAngleAmount = -360f / divisions;
      // With 60 divisions, 0.2 s ticks and a 60 s circle, each step is -6 degrees and the pause is
      // (60 - 12) / 60 = 0.8 s.
      waitTime = (timeToFullCircle - (animationDuration * divisions)) / divisions;
      
      if (waitTime < 0) 
         waitTime = 0;
      
      StartCoroutine(ClockPointerRoutine());
   }

   private IEnumerator ClockPointerRoutine()
   {
      var initRot = rect.eulerAngles;
      var finalRot = rect.eulerAngles + Vector3.forward * stepAngleAmount;
      
      yield return new WaitForSeconds(waitTime);
      
      float t = 0f;
      while (t < 1)
      {
         rect.eulerAngles = Vector3.LerpUnclamped(initRot, finalRot, tickAnimation.Evaluate(t));
         t += Time.deltaTime / animationDuration;
         yield return null;
      }

      rect.eulerAngles = finalRot;
      
      StartCoroutine(ClockPointerRoutine());
   }
}
