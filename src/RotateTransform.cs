/*
 * Spins the object endlessly about its local Z axis at constant speed, one full turn per duration,
 * in the direction chosen by clockwise.
 */
using DG.Tweening;
using UnityEngine;

public class RotateTransform : MonoBehaviour
{
    [SerializeField] private bool clockwise;
    [SerializeField] private float duration;
    private void Start()
    {
        transform.DOLocalRotate(Vector3.forward * 360 * (clockwise ? 1 : -1), duration , RotateMode.FastBeyond360).SetEase(Ease.Linear).SetLoops(-1);
    }
}
