using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Wheel image position.
/// 
/// == == == == == == == == == == == ==
///     |    |    |     | col 3
/// 0   | 1  | 2  |     | col 2 , 1, 0
///------------------
/// 
///      ↑
///    overflow, child(0) might reappear at child(N)
///    
/// 
/// then the wheel can only display 3 images at any time.
/// 
/// == == ==
///|       |
///|   x   | child(0)_
///|       |   ↑
/// == == ==    |
///|       |    overflow, child(0) will reappear at child(3)
///|   x   | child(1)
///|       |
/// == == ==
///|       |
///|   x   | child(2)
///|       |
/// == == ==
///|       |
///| x     | child(3)
///|  x    |
/// == == ==
///|       |
///|   x   | child(4)
///|       |
/// == == ==
/// 
/// 
/// == == ==
///|       | child(0) __  overflow again. then the loop will stop
///|   x   | child(1)  |
///|       |           |
/// == == ==            |
///|       |            |
///|   x   | child(2)   |
///|       |            |
/// == == ==            |
///|       |            |
///|  x    | child(3)  _| move child(4) at child(0) position
///|       |
/// == == ==
///|       |
///|   x   | child(4)
///|       |
/// == == ==
/// 
/// </summary>
public class SlotEntry : MonoBehaviour
{
    [SerializeField]
    Image _img;

    public void SetColor(Color c)
    {
        _img.color = c;
    }

    /// <summary>
    /// Reparents the icon under this entry at scale 1 and centred, then turns on its child named
    /// "idle". An icon without that child makes Find return null and this call throw.
    /// </summary>
    public void SetImage(GameObject s)
    {
        s.transform.parent = transform;
        s.transform.localScale = new Vector3(1, 1);
        s.transform.localPosition = Vector3.zero;
        // The icon keeps its own sprites; _img is left untouched when a GameObject is passed.
        s.transform.Find("idle").gameObject.SetActive(true);
    }
    public void SetImage(Sprite s)
    {
        _img.sprite = s;
    }
}
