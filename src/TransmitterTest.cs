/*
 * Holds one TransmitterController reference set in the editor and has no behaviour of its own.
 */
using UnityEngine;

public class TransmitterTest : MonoBehaviour
{
    public GARTADOR.TransmitterController current;
}
