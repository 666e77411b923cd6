/*
 * Turns a semicolon-separated spec string into a list of Ad objects that is used as a rotating
 * queue, and reorders that queue by ad priority. LoadAdSequence builds the queue plus a separate
 * list of forced (priority 0) ads. GetNextAd hands out ads in turn, skipping those at their daily
 * cap. SortByPriorities puts forced ads first, then positive priorities in ascending order, then
 * the rest. Each Ad built here keeps a reference back to its reader, which it uses for Variant and
 * to raise ImpressionCounter on each show.
 */
using System.Collections.Generic;
using ValvitixExtension;
using BRANODEX.Utils;
using UnityEngine;

public class AdSequenceReader
{
    /// <summary>
    /// Held as a List but driven through Enqueue, Dequeue and Peek; SortByPriorities and the
    /// indexer also index it directly.
    /// </summary>
    protected List<Ad> adQueue;
    /// <summary>
    /// Forced ads, meaning priority 0 at load time, in load order; null until the first one is
    /// found.
    /// </summary>
    protected List<Ad> forcePriorities;
    protected bool havePriorities;
    protected int impressionCounter;
    /// <summary>
    /// Lets SortByPriorities run once per GetNextAd call; it starts true so the first sort after
    /// loading happens.
    /// </summary>
    protected bool prioritiesMayChange = true;
    protected PMSequenceType sequenceType;
    protected string variant;

    /// <summary>
    /// Shared by all readers; every Ad constructor adds its name here.
    /// </summary>
    public static HashSet<string> usedTags = new HashSet<string>();

    public string Variant
    {
        get { return variant; }
    }

    public PMSequenceType SequenceType
    {
        get { return sequenceType; }
    }

    public int ImpressionCounter
    {
        get { return impressionCounter; }
        set { impressionCounter = value; }
    }

    public int Count
    {
        get
        {
            if (adQueue == null)
            {
                return 0;
            }
            return adQueue.Count;
        }
    }

    public Ad this[int i]
    {
        get { return adQueue[i]; }
    }

    public virtual void LoadAdSequence(string sequence, string variant, PMSequenceType sequenceType)
    {
        this.variant = variant;
        this.sequenceType = sequenceType;

        // Entry forms: "SPEC" adds one ad and "N-SPEC" adds N copies, so "2-AD@Menu;AD2" yields
        // AD, AD, AD2. Entries with a non-numeric count or more than one '-' are skipped, as are
        // empty entries.
        string[] divSequence = sequence.Split(new char[] {';'});
        adQueue = new List<Ad>();
        forcePriorities = null;
        havePriorities = false;
        // True while only forced ads have been read. The first ad with any other priority turns it
        // off, after which later priority-0 ads are dropped rather than queued.
        bool priotities = true;
        //0 priopity can be only after  priorities or separate
        if (divSequence.Length > 0)
        {
            for (int i = 0; i != divSequence.Length; i++)
            {
                if (divSequence[i] == null || divSequence[i] == string.Empty)
                {
                    continue;
                }
                string[] divSeq = divSequence[i].Split(new char[] {'-'});
                if (divSeq.Length == 0 || divSeq.Length > 2)
                {
                    continue;
                }
                if (divSeq.Length == 1)
                {
                    Ad ad = new Ad(divSeq[0], this);
                    if (ad.Priority > 0)
                    {
                        havePriorities = true;
                    }
                    if (ad.Priority == 0)
                    {
                        if (priotities)
                        {
                            if (forcePriorities == null)
                            {
                                forcePriorities = new List<Ad>();
                            }
                            forcePriorities.Add(ad);
                            havePriorities = true;
                        }
                        else
                        {
                            // A priority-0 ad after a non-forced one is discarded here, though its
                            // constructor has already registered the tag and taken an id.
                            continue;
                        }
                    }
                    else
                        priotities = false;
                    adQueue.Enqueue(ad);
                }
                else
                {
                    int count = 0;
                    if (int.TryParse(divSeq[0], out count))
                    {
                        for (int j = 0; j < count; j++)
                        {
                            // Each copy is a separate Ad with its own id, so each keeps its own
                            // daily count and stored date.
                            Ad ad = new Ad(divSeq[1], this);
                            if (ad.Priority > 0)
                            {
                                havePriorities = true;
                            }
                            if (ad.Priority == 0)
                            {
                                if (priotities)
                                {
                                    if (forcePriorities == null)
                                    {
                                        forcePriorities = new List<Ad>();
                                    }
                                    forcePriorities.Add(ad);
                                    havePriorities = true;
                                }
                                else
                                {
                                    continue;
                                }
                            }
                            else
                                priotities = false;
                            adQueue.Enqueue(ad);
                        }
                    }
                    else
                    {
                        continue;
                    }
                }
            }
        }
        if (PMLogger.DEBUG)
        {
            PMLogger.Log("Sequence " + sequence + " is splitted to " + adQueue.Count + " parts");
        }
    }

    public virtual Ad GetNextAd()
    {
        // Re-arms SortByPriorities for its next call.
        prioritiesMayChange = true;
        if (adQueue.Count == 0)
        {
            // An empty queue yields a nameless ad, whose IsActive is false.
            return new Ad(string.Empty);
        }
        Ad ad;
        int iteration = 0;
        // Ads at their daily cap are dequeued and enqueued again. Once this has happened more than
        // Count times, an "Empty" placeholder is returned. LimitReached may also reset a counter
        // on a new day.
        while (adQueue.Peek().LimitReached())
        {
            if (iteration > adQueue.Count)
            {
                return new Ad("Empty");
            }
            ad = adQueue.Dequeue();
            adQueue.Enqueue(ad);
            iteration++;
        }
        // The chosen ad is enqueued again, so the sequence cycles. Its daily count and the
        // impression count only change when the caller calls AdShowed.
        ad = adQueue.Dequeue();
        adQueue.Enqueue(ad);
        return ad;
    }

    public virtual Ad PeekNextAd()
    {
        if (adQueue.Count == 0)
        {
            return new Ad(string.Empty);
        }
        return adQueue.Peek();
    }

    public virtual void SortByPriorities()
    {
        // Skipped when no ad has a priority, or when the sort already ran since the last
        // GetNextAd.
        if (prioritiesMayChange && havePriorities)
        {
            List<Ad> temp = new List<Ad>();
            // i only advances when the ad stays; after each RemoveAt, the next ad has moved into
            // slot i.
            for (int i = 0; i < adQueue.Count;)
            {
                if (adQueue[i].Priority > 0)
                {
                    Ad ad = adQueue[i];
                    adQueue.RemoveAt(i);
                    PutToListByPriority(temp, ad);
                    continue;
                }
                else if (adQueue[i].Priority == 0)
                {
                    // Forced ads can be removed here because the forced list puts them back at the
                    // front below.
                    adQueue.RemoveAt(i);
                    continue;
                }
                else if (adQueue[i].Priority == -2)
                {
                    // A shown forced ad (-2) leaves both lists for good.
                    for (int j = 0; j != forcePriorities.Count; j++)
                    {
                        if (forcePriorities[j] == adQueue[i])
                        {
                            forcePriorities.RemoveAt(j);
                            break;
                        }
                    }
                    adQueue.RemoveAt(i);
                    continue;
                }
                else
                {
                    i++;
                    continue;
                }
            }
            // Final order is forced ads, then temp, then the remaining ads in their old order;
            // priorities [0, -1, 2, 1] become [0, 1, 2, -1].
            if (forcePriorities != null)
            {
                int i = 0;
                for (; i != forcePriorities.Count; i++)
                {
                    adQueue.Insert(i, forcePriorities[i]);
                }
                i = 0;
                for (; i != temp.Count; i++)
                {
                    adQueue.Insert(i + forcePriorities.Count, temp[i]);
                }
            }
            else
            {
                int i = 0;
                for (; i != temp.Count; i++)
                {
                    adQueue.Insert(i, temp[i]);
                }
            }
            prioritiesMayChange = false;
        }
    }

    private void PutToListByPriority(List<Ad> list, Ad ad)
    {
        // Inserts before the first entry with a strictly higher priority, so equal priorities keep
        // their arrival order; adding 2 to [1, 3] gives [1, 2, 3].
        for (int i = 0; i != list.Count; i++)
        {
            if (list[i].Priority > ad.Priority)
            {
                list.Insert(i, ad);
                return;
            }
        }
        list.Add(ad);
    }

    public override string ToString()
    {
        // Names are joined by ';' in current queue order; an empty queue gives an empty string.
        string output = string.Empty;
        for (int i = 0; i != adQueue.Count; i++)
        {
            if (i == 0)
            {
                output += adQueue[i].Name;
            }
            else
            {
                output += ";" + adQueue[i].Name;
            }
        }
        return output;
    }
}
