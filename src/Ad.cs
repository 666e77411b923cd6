/*
 * Describes one ad slot built from a spec string. Text before the first separator character is the
 * ad name, and the rest is a parameter tail. In that tail, each marker character introduces a
 * value that runs to the next separator. The constructor fills every option from the tail, while
 * LimitReached, AdShowed and the PlayerPrefs date keys together enforce an optional per-day show
 * cap. After a show, priority moves from 0 to -2 so the owning sequence can drop the ad on its
 * next sort, and the show also raises that sequence's impression count.
 */
using System;
using BRANODEX.Utils;
using UnityEngine;

// ReSharper disable once CheckNamespace

public class Ad
{
    /// <summary>
    /// Any of these characters starts the parameter tail, and each option value ends at the next
    /// one of them or at the end of the string.
    /// </summary>
    private static readonly char[] separatos = {'!', '@', '#', '$', '%', '^', '&', '*', '|', '?', '+', '='};

    /// <summary>
    /// Static counter that gives each new Ad its id in construction order. The stored date keys use
    /// that id, so a stored date only matches the same ad if ads are created in the same order on
    /// each launch.
    /// </summary>
    private static int IdPull;
    string adName, adLocation, adParams;
    string[] adAlternative;
    /// <summary>
    /// 0 - default priorty;
    /// -1 - no priority;
    /// >0 - priority value.
    /// </summary>
    private int priority;
    private bool alwaysMoreGames;

    private float percentage;
    private bool forever;
    /// <summary>
    /// -1 means no cap; a value of 0 or more is the most shows allowed on one calendar day.
    /// </summary>
    private int dayLimit;
    /// <summary>
    /// Shows counted today. It is kept only in memory, so it starts at 0 for every new Ad, unlike
    /// the stored date.
    /// </summary>
    private int counter;
    private int id;
    
    private AdSequenceReader sequence;
    
    public Ad(string name, AdSequenceReader sequence) : this(name)
    {
        // Ads named EMPTY in any letter case get no sequence, so their Variant reads
        // "unrecognized" and showing them adds no impression to a sequence.
        if (name.ToUpper() != "EMPTY")
        {
            this.sequence = sequence;
        }
    }
    
    public Ad(string name)
    {
        id = IdPull;
        IdPull++;

        counter = 0;

        //AD@Location%20
        int separatorIndex = name.IndexOfAny(separatos);
        // With no separator the whole string is the name and every option keeps its default,
        // including a null Alternative; an array is only built when a tail exists.
        if (separatorIndex == -1)
        {
            adName = name;
            adParams = string.Empty;
            adAlternative = null;

            adLocation = string.Empty;
            alwaysMoreGames = false;
            percentage = 0;
            forever = false;
            dayLimit = -1;
            priority = -1;
        }
        else
        {
            adName = name.Substring(0, separatorIndex);
            // Params keeps the separator itself. For example, "AD@Location%20" gives name "AD" and
            // params "@Location%20", which the getters below read as location "Location" and
            // percentage 0.2.
            adParams = name.Substring(separatorIndex);
            adAlternative = null;

            adLocation = string.Empty;
            alwaysMoreGames = false;
            percentage = 0;
            forever = false;
            dayLimit = -1;
            priority = -1;

            alwaysMoreGames = GetAlwaysMoreGames();
            adLocation = GetLocation();
            adAlternative = GetAlternatives();
            forever = GetForeverSymbol(out dayLimit);
            percentage = GetPercentage();
            priority = GetPriority();
        }

        // Every constructed name is added to the shared usedTags set, including ads the sequence
        // later drops and the placeholder ads returned for an empty queue.
        if (!AdSequenceReader.usedTags.Contains(adName))
        {
            if (PMLogger.DEBUG) {
                PMLogger.Log("USED TAG == " + adName);
            }
            AdSequenceReader.usedTags.Add(adName);
        }
    }

    public string Name
    {
        get { return adName; }
    }

    public string Location
    {
        get { return adLocation; }
    }

    public string Params
    {
        get { return adParams; }
    }

    public string[] Alternative
    {
        get { return adAlternative; }
    }

    public bool AlwaysMoreGames
    {
        get { return alwaysMoreGames; }
    }

    public float Percentage
    {
        get { return percentage; }
    }

    public bool Forever
    {
        get { return forever; }
    }

    public string Variant
    {
        get
        {
            if (sequence != null)
            {
                return sequence.Variant;
            }
            return "unrecognized";
        }
    }

    #region Limits

    public int Priority
    {
        get { return priority; }
        set
        {
            // The only change allowed is 0 to -1; any other assignment is ignored and only logged
            // when debugging. AdShowed moves 0 to -2 by writing the field directly.
            if (priority == 0 && value == -1)
            {
                priority = value;
            }
            else
            {
                if (PMLogger.DEBUG)
                {
                    PMLogger.Log("PM Ad class: impossible to change priority from " + priority + " to " + value);
                }
            }
        }
    }

    //strictly int number day limit 
    public bool LimitReached()
    {
        // Example with dayLimit 2: two shows today push counter to 2, then 2 > 2 fails and the
        // limit counts as reached until the date changes.
        if (dayLimit >= 0)
        {
            if (IsSameDay())
            {
                if (dayLimit > counter)
                {
                    return false;
                }
                return true;
            }
            else
            {
                // IsSameDay has already saved today's date, so later calls on the same day take
                // the first branch.
                counter = 0;
                return false;
            }
        }
        return false;
    }

    public void AdShowed()
    {
        // -2 marks a forced ad that has been shown; SortByPriorities removes such ads from the
        // queue and from the forced list.
        if (priority == 0)
            priority = -2;

        if (dayLimit >= 0)
        {
            if (IsSameDay())
            {
                counter++;
            }
            else
            {
                // The first show on a new day starts the count at 1 instead of adding to the
                // previous day's count.
                counter = 1;
            }
        }

        if (sequence != null)
        {
            sequence.ImpressionCounter++;
        }
    }

    //save automaticly
    private bool IsSameDay()
    {
        // Compares the stored year, month and day with today, defaulting to -1 so a never-saved ad
        // reads as a different day. On any mismatch today's date is saved, so the call both tests
        // and updates the stored date.
        if (PlayerPrefs.GetInt("PM_SEQ_" + id + "_Y", -1) == DateTime.Today.Year)
        {
            if (PlayerPrefs.GetInt("PM_SEQ_" + id + "_M", -1) == DateTime.Today.Month)
            {
                if (PlayerPrefs.GetInt("PM_SEQ_" + id + "_D", -1) == DateTime.Today.Day)
                {
                    Debug.Log(DateTime.Today.Year + "." + DateTime.Today.Month + "." + DateTime.Today.Day);
                    return true;
                }
            }
        }
        SaveDay();
        return false;
    }

    private void SaveDay()
    {
        PlayerPrefs.SetInt("PM_SEQ_" + id + "_Y", DateTime.Today.Year);
        PlayerPrefs.SetInt("PM_SEQ_" + id + "_M", DateTime.Today.Month);
        PlayerPrefs.SetInt("PM_SEQ_" + id + "_D", DateTime.Today.Day);
    }

    #endregion

    private int GetPriority()
    {
        int priority;
        // '#' value: "#3" gives 3, a bare or non-numeric "#" gives 0 (forced priority), and no '#'
        // gives -1.
        int indexP = adParams.IndexOf('#');
        if (indexP == -1)
        {
            priority = -1;
        }
        else
        {
            int endIndexP = adParams.IndexOfAny(separatos, indexP + 1);
            if (endIndexP == -1)
            {
                endIndexP = adParams.Length;
            }
            string s = adParams.Substring(indexP + 1, endIndexP - indexP - 1);

            if (!int.TryParse(s, out priority))
            {
                priority = 0;
            }
        }
        return priority;
    }

    private bool GetForeverSymbol(out int dayLimit)
    {
        dayLimit = -1;
        // '*' followed by a number sets the daily cap and returns false, so "*3" gives dayLimit 3.
        // A bare or non-numeric '*' returns true (forever) with dayLimit -1, and no '*' leaves
        // both off.
        int indexF = adParams.IndexOf('*');
        if (indexF == -1)
        {
            return false;
        }
        int endIndexF = adParams.IndexOfAny(separatos, indexF + 1);
        if (endIndexF == -1)
        {
            endIndexF = adParams.Length;
        }
        string s = adParams.Substring(indexF + 1, endIndexF - indexF - 1);

        if (!int.TryParse(s, out dayLimit))
        {
            dayLimit = -1;
            return true;
        }
        else
            return false;
    }

    private bool GetAlwaysMoreGames()
    {
        // '$' anywhere in the tail turns this on; it carries no value.
        int indexM = adParams.IndexOf('$');
        if (indexM != -1)
        {
            return true;
        }
        return false;
    }

    private string GetLocation()
    {
        string s;
        // '@' value: "@Menu!" gives "Menu", and an empty string is returned when there is no '@'.
        int indexL = adParams.IndexOf('@');
        if (indexL == -1)
        {
            s = string.Empty;
        }
        else
        {
            int endIndexL = adParams.IndexOfAny(separatos, indexL + 1);
            if (endIndexL == -1)
            {
                endIndexL = adParams.Length;
            }
            s = adParams.Substring(indexL + 1, endIndexL - indexL - 1);
        }
        return s;
    }

    private float GetPercentage()
    {
        float percent;
        //Ad%20!
        int indexP = adParams.IndexOf('%');
        // The '%' value is read as 0 to 100 and scaled to a fraction. "%20" gives 0.2, while a
        // missing, non-numeric or out-of-range value gives 0.
        if (indexP == -1)
        {
            percent = 0;
        }
        else
        {
            int endIndexP = adParams.IndexOfAny(separatos, indexP + 1);
            if (endIndexP == -1)
            {
                endIndexP = adParams.Length;
            }
            string s = adParams.Substring(indexP + 1, endIndexP - indexP - 1);

            if (!float.TryParse(s, out percent))
            {
                percent = 0;
            }

        }

        if (percent < 0 || percent > 100)
        {
            percent = 0;
        }
        percent = percent / 100;

        return percent;
    }

    private string[] GetAlternatives()
    {
        // The first pass counts '&' marks to size the array. The second takes the text after each
        // '&' up to the next separator, so "&A&B" gives {"A", "B"} and no '&' gives an empty
        // array.
        int alternativeNumber = 0;
        int startSymbolIndex = adParams.IndexOf('&');
        while (startSymbolIndex != -1)
        {
            alternativeNumber++;
            startSymbolIndex = adParams.IndexOf('&', startSymbolIndex + 1);
        }
        string[] s = new string[alternativeNumber];

        int indexA = 0;
        for (int i = 0; i != s.Length; i++)
        {
            indexA = adParams.IndexOf('&', indexA);
            if (indexA == -1)
            {
                s[i] = string.Empty;
            }
            else
            {
                int endIndexA = adParams.IndexOfAny(separatos, indexA + 1);
                if (endIndexA == -1)
                {
                    endIndexA = adParams.Length;
                }
                s[i] = adParams.Substring(indexA + 1, endIndexA - indexA - 1);
            }

            // The search resumes one past the last '&' so the same mark is not found again.
            indexA = indexA + 1;
        }

        return s;
    }

    public void Clear()
    {
        // After Clear, Name is null, so IsActive becomes false.
        adName = null;
        adLocation = null;
        adParams = null;
        adAlternative = null;
    }

    /// <summary>
    /// Does the ad have a non-empty name?
    /// </summary>
    public bool IsActive
    {
        get { return !string.IsNullOrEmpty(Name); }
    }
}
