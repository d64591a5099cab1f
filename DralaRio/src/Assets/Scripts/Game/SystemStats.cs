/*
 * Logs process private memory and managed heap size before and after allocating a 20000-byte array
 * at startup. GC.GetTotalMemory(true) collects first. Writing to the array after the second
 * reading keeps it alive through that collection.
 */
using UnityEngine;
using System.Diagnostics;

public class SystemStats : MonoBehaviour {
	
	// Use this for initialization
	void Start () {
		long oldMemory = 0;
		long newMemory = 0;

		long oldMemoryPrivateMemory = 0;
		long newMemoryPrivateMemory = 0;

		Process currentProcess = Process.GetCurrentProcess();
		oldMemory = System.GC.GetTotalMemory(true);
		oldMemoryPrivateMemory = currentProcess.PrivateMemorySize64;


		byte[] bloatMemory = new byte[20000];
		newMemory = System.GC.GetTotalMemory(true);
		newMemoryPrivateMemory = currentProcess.PrivateMemorySize64;
		bloatMemory[1] = 20;

		print (oldMemoryPrivateMemory + " " + newMemoryPrivateMemory);
		print (newMemory + " "+ oldMemory);
	}
	
	// Update is called once per frame
	void Update () {
	

	}
}
