/*
 * Reads network time through NtpClient. ShowTime logs the default GetNetworkTime result and
 * ShowTimeString returns it, while ShowTestTime queries each host in a fixed server list and logs
 * one reply per host.
 */
using Assets.RPG_Slot.Scripts;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class TimeChecker : MonoBehaviour
{
    /// <summary>
    /// Filled only in Start, so ShowTestTime called before Start iterates an empty list and logs
    /// nothing.
    /// </summary>
    private List<string> TimeServisesColl = new List<string>();

    void Start()
    {
        // TestTimeShow queries the hosts in the order they are added here.
        TimeServisesColl.Add("time.windows.com");
        TimeServisesColl.Add("time-a.nist.gov");
        TimeServisesColl.Add("time-b.nist.gov");
        TimeServisesColl.Add("time-c.nist.gov");
        TimeServisesColl.Add("time-d.nist.gov");

        TimeServisesColl.Add("nist1-macon.macon.ga.us");
        TimeServisesColl.Add("nist.netservicesgroup.com");
        TimeServisesColl.Add("nisttime.carsoncity.k12.mi.us");
        TimeServisesColl.Add("nist1-lnk.binary.net");
        TimeServisesColl.Add("wwv.nist.gov");
        TimeServisesColl.Add("time-a.timefreq.bldrdoc.gov");
        TimeServisesColl.Add("time-b.timefreq.bldrdoc.gov");
        TimeServisesColl.Add("time-c.timefreq.bldrdoc.gov");
        TimeServisesColl.Add("time.nist.gov");
        TimeServisesColl.Add("utcnist.colorado.edu");
        TimeServisesColl.Add("utcnist2.colorado.edu");
        TimeServisesColl.Add("ntp-nist.ldsbc.net");
        TimeServisesColl.Add("time-nw.nist.gov");
        TimeServisesColl.Add("nist-time-server.eoni.com");
    }

    public void ShowTime()
    {
        Debug.Log(NtpClient.GetNetworkTime().ToString()); 
    }

    public string ShowTimeString()
    {
        return NtpClient.GetNetworkTime().ToString();
    }

    public void ShowTestTime()
    {
        StartCoroutine(TestTimeShow());
    }

    private IEnumerator TestTimeShow()
    {
        foreach (var serviceUrl in TimeServisesColl)
        {
            DateTime time = NtpClient.GetNetworkTime(serviceUrl);
            Debug.Log(serviceUrl + " = " + time.ToString());
            // A zero-second wait still resumes on a later frame, so each host is queried in its
            // own frame rather than all in one call.
            yield return new WaitForSeconds(0f);
        }
    }
}
