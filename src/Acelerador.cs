/*
 * Pushes the player up a ramp. While the player stays in this trigger it sets AManager.enRampa,
 * asks Main on the object named Script to turn the player into a ball, and adds force along this
 * object's forward axis. Leaving the trigger clears the flag.
 */
using System;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public partial class Acelerador : MonoBehaviour
{
    public Acelerador()
    {
    }

    public virtual void Start()
    {
    }

    public virtual void Update()
    {
    }

    public virtual void OnTriggerStay(Collider other)
    {
        if (other.transform.tag == "Player")
        {
            AManager.enRampa = true;
            Main main = ((Main) GameObject.Find("Script").GetComponent("Main"));
            main.ConvertirABola(true);
            other.GetComponent<Rigidbody>().AddForce(transform.forward * 250f);
        }

    }

    public virtual void OnTriggerExit(Collider other)
    {
        if (other.transform.tag == "Player")
        {
            AManager.enRampa = false;
        }

    }

    public virtual void Main()
    {
    }
}
