/*
 * Captures the root's children once in Awake and returns new copies of them, chosen by index or at
 * random. Both methods return null before Awake or when the root has no children.
 */
using UnityEngine;
using Unity.Linq;

/// <summary>
/// Holds the selectable icon for random icon each set
/// </summary>
public class SlotEntryIconContainer : MonoBehaviour
{
    GameObject[] _icons;

    [SerializeField]
    GameObject _rootContainer;

    void Awake()
    {
        _icons = _rootContainer.Children().ToArray();
    }

    public GameObject GetIcon(int index)
    {
        if (_icons == null)
            return null;

        if (_icons.Length == 0)
            return null;

        // An out-of-range index is clamped rather than rejected: with 8 icons, -1 gives icon 0 and
        // 12 gives icon 7.
        index = Mathf.Clamp(index, 0, _icons.Length - 1);
        return Instantiate(_icons[index]);
    }

    public GameObject GetRandomIcon()
    {
        if (_icons == null)
            return null;

        if (_icons.Length == 0)
            return null;

        // The int overload of Random.Range excludes its upper bound, so any index from 0 to Length
        // - 1 can be picked.
        return Instantiate(_icons[Random.Range(0, _icons.Length)]);
    }
}
