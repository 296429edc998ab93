/*
 * An empty MonoBehaviour: attaching it to a GameObject adds no data or behaviour.
 */
using UnityEngine;

public class PanCtrl : MonoBehaviour
{
}
