/*
 * Draws an on-screen RAM readout that a remote parameter turns on or off. UpdateParameters reads
 * the display position and PM_MEM_COUNTER_SHOW, then shows or hides the counter. Show starts a
 * coroutine that reads SystemInfo.systemMemorySize, the device's total memory in MB, and writes it
 * into displayString.
 */
using System.Collections;
using UnityEngine;

public class PMMemoryCounter : PMCounter
{
    private int physicalMemory;

    public PMMemoryCounter()
    {
    }

    override protected void Show()
    {
        base.Show();
        displayLinesCount = 1;    
        StartCounter();
    }

    override public void Reset()
    {    
        physicalMemory = 0;
        RefreshCounterText();
    }

    override protected void UpdateParameters()
    {
        GetDisplayPosition("PM_MEM_COUNTER_POS");
        // Only "true" in any letter case shows the counter; every other value hides it.
        if ("TRUE".Equals(PluginManager.GetRemoteParameter("PM_MEM_COUNTER_SHOW").ToUpper()))
        {
            Show();
        }
        else
        {
            Hide();
        }
    }

    private void StartCounter()
    {
        // Stopping first means repeated Show calls never run two refresh loops at once.
        StopCounter();
        StartCoroutine("RefreshCounter");
    }
    
    private void StopCounter()
    {        
        StopCoroutine("RefreshCounter");
    }

    private IEnumerator RefreshCounter() 
    {
        // Both wait objects are made once and reused on each pass of the loop.
        WaitForSeconds waitForSeconds = new WaitForSeconds(1.0f);
        WaitForEndOfFrame waitForEndOfFrame = new WaitForEndOfFrame();    
        while (true) 
        {
            ReadMemoryValues();
            RefreshCounterText();

            // WaitForSeconds counts scaled time, so when timeScale is near zero it would stall;
            // the loop waits one frame instead.
            if (Time.timeScale > 0.1f)
            {
                yield return waitForSeconds;
            }
            else
            {
                yield return waitForEndOfFrame;            
            }
        }
    }
    
    private void ReadMemoryValues()
    {
        physicalMemory = SystemInfo.systemMemorySize;    
    }

    private void RefreshCounterText()
    {
        displayString = "RAM: " + physicalMemory + " MB";
    }
}
