/*
 * Keeps a growing text log in a TextMeshPro display that starts empty, and shows or hides it
 * through a CanvasGroup.
 */
using TMPro;
using UnityEngine;

public class HistoryManager : MonoBehaviour
{
   [SerializeField] private TextMeshProUGUI display;
   [SerializeField] private CanvasGroup canvasGroup;

   private void Awake()
   {
      display.text = "";
   }
   
   public void SetActivation(bool value)
   {
      canvasGroup.alpha = value ? 1 : 0;
      // Hiding also stops raycast blocking, so clicks pass through the hidden log.
      canvasGroup.blocksRaycasts = value;
   }

   public void AddLine(string s)
   {
      display.text = display.text + "\n" + s;
   }
}
