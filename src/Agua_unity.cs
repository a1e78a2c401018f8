/*
 * Every frame, turns this object's direct children on while the player is within 150 units and off
 * when farther away. Nothing happens until AManager.player is set.
 */
using System;
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Lang;
using System.Collections;

[Serializable]
public partial class Agua_unity : MonoBehaviour
{
    public Agua_unity()
    {
    }

    public virtual void Start()
    {
    }

    public virtual void Update()
    {
        if (AManager.player)
        {
            // Distance is measured to this object's own position, not to each child, so all
            // children switch together. A player at 149 units turns them on; at 150 they turn off.
            if (Vector3.Distance(AManager.player.transform.position, transform.position) < 150)
            {
                IEnumerator enumerator;
                enumerator = UnityRuntimeServices.GetEnumerator(transform);
                while (enumerator.MoveNext())
                {
                    Transform tr;
                    object obj;
                    obj = enumerator.Current;
                    if (!(obj is Transform))
                    {
                        obj = RuntimeServices.Coerce(obj, typeof (Transform));
                    }

                    tr = ((Transform) obj);
                    // SetActive runs on every child every frame, even when the child is already in
                    // that state.
                    tr.gameObject.SetActive(true);

                    UnityRuntimeServices.Update(enumerator, tr);
                }

            }
            else
            {
                IEnumerator enumerator;
                enumerator = UnityRuntimeServices.GetEnumerator(transform);
                while (enumerator.MoveNext())
                {
                    Transform tr;
                    object obj;
                    obj = enumerator.Current;
                    if (!(obj is Transform))
                    {
                        obj = RuntimeServices.Coerce(obj, typeof (Transform));
                    }

                    tr = ((Transform) obj);
                    tr.gameObject.SetActive(false);

                    UnityRuntimeServices.Update(enumerator, tr);
                }

            }
        }

    }

    public virtual void Main()
    {
    }
}
