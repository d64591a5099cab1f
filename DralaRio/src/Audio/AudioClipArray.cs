/*
 * Component holding an inspector-assigned array of audio clips, empty by default.
 */
using UnityEngine;

public class AudioClipArray : MonoBehaviour
{
	public AudioClip[] audioClip = new AudioClip[0];
}
