/*
 * Swaps in cursorArrow as a software-drawn cursor with its hotspot at the top-left.
 */
using UnityEngine;
 
public class CustomCursor : MonoBehaviour
{
    public Texture2D cursorArrow;
    
    void Start () {
        Cursor.SetCursor(cursorArrow, Vector2.zero, CursorMode.ForceSoftware);
    }
}
