/*
 * Song record made of string fields. additionalLinks stays null in a default struct until it is
 * assigned.
 */
using System.Collections.Generic;

public struct PMCrossPromoMusicData
{
    public string songUrl;
    public string title;
    public string artist;
    public string album;
    public Dictionary<string, string> additionalLinks;
    public string bannerUrl;
}
