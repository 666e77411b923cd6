/*
 * Parses compact text settings into performance class definitions and per-functionality disable
 * settings. All whitespace is removed first. Sections are split by '|', a title by '=', and
 * elements by ';'. In disable settings, an element's extra fields are split by '@' and key/value
 * pairs by ':'. For example, "devices=clear|classes=NONE@q:0" yields a device clear flag plus one
 * NONE class with parameters {q:"0"}. Unknown names and malformed pieces are skipped rather than
 * reported, and a parse that yields nothing returns null.
 */
using System;
using System.Linq;
using System.Text.RegularExpressions;
using System.Collections.Generic;

namespace Performance
{
    public class PerformanceClassConfig
    {
        static char separatorMain = '|';
        static char separatorTitle = '=';
        static char separatorElements = ';';

        public PerformanceClassRecord[] performanceClassDefinition;

        /// <summary>
        /// Returns null for null input or when no section produced a record. Example: "NONE=A1,2;X"
        /// keeps "A1,2" because it contains a comma, and keeps "X" only if X is an iOSDeviceType
        /// member name.
        /// </summary>
        public static PerformanceClassConfig ParseFromString(string toParse)
        {
            if (toParse == null)
            {
                return null;
            }
            
            // Whitespace removal means "NONE = a ; b" parses the same as "NONE=a;b".
            toParse = Regex.Replace(toParse, @"\s+", string.Empty);

            string[] localSplit = toParse.Split(new char[]{separatorMain}, StringSplitOptions.RemoveEmptyEntries);
            if(localSplit.Length > 0)
            {
                List<PerformanceClassRecord> parsedClasses = new List<PerformanceClassRecord>();
                for(int i = 0; i < localSplit.Length; ++i)
                {
                    string[] localPair = localSplit[i].Split(new char[]{separatorTitle}, StringSplitOptions.RemoveEmptyEntries);
                    // Sections without a non-empty title and body are skipped. Parts after a
                    // second '=' are ignored.
                    if(localPair.Length > 1)
                    {
                        PerformanceClassRecord record = new PerformanceClassRecord();
                        // Enum.IsDefined with a string is case-sensitive, so the class name must
                        // match a member exactly, or the whole section is dropped.
                        if(Enum.IsDefined(typeof(DevicePerformanceClass), localPair[0]))
                        {
                            record.performanceClass = (DevicePerformanceClass)Enum.Parse(typeof(DevicePerformanceClass), localPair[0]);
                            string[] localElements = localPair[1].Split(new char[]{separatorElements}, StringSplitOptions.RemoveEmptyEntries);
                            // A record is added whenever the body had elements, even if every
                            // element was filtered out, which leaves deviceTypes empty.
                            if(localElements.Length > 0)
                            {
                                List<string> devIDs = new List<string>();
                                for(int k = 0; k < localElements.Length; ++k)
                                {
                                    if(Enum.IsDefined(typeof(iOSDeviceType), localElements[k]) || localElements[k].Contains(","))
                                    {
                                        devIDs.Add(localElements[k]);
                                    }
                                }                                
                                record.deviceTypes = devIDs.ToArray();
                                parsedClasses.Add(record);
                            }
                        }
                    }
                }
                if(parsedClasses.Count > 0)
                {
                    return new PerformanceClassConfig(){performanceClassDefinition = parsedClasses.ToArray()};
                }
            }

            return null;
        }
    }

    public class PerformanceClassRecord
    {
        public DevicePerformanceClass performanceClass;
        public string[] deviceTypes;
    }

    [Serializable]
    public class DisabledFunctionalityParams
    {
        static char separatorMain = '|';
        static char separatorTitle = '=';
        static char separatorElements = ';';
        static char separatorParams = '@';
        static char separatorKeyVal = ':';

        static string titleClasses = "classes";
        static string titleDevices = "devices";
        static string clearKeyword = "clear";

        /// <summary>
        /// Set only by the parser. Each flag makes the matching Defined property true with a null
        /// array, so callers choose these settings and then find no entry.
        /// </summary>
        private bool clearDeviceSettings = false;
        private bool clearClassSettings = false;
        public DisabledDeviceParam[] deviceParams = null;
	    public DisabledClassParam[] classParams = null;
	    public PerformanceFunctionality functionalityType = PerformanceFunctionality.NONE;

        public bool DevicesDefined
        {
            get
            {
                return clearDeviceSettings || (deviceParams != null && deviceParams.Length > 0);
            }
        }

        public bool ClassDefined
        {
            get
            {
                return clearClassSettings || (classParams != null && classParams.Length > 0);
            }
        }

        /// <summary>
        /// Exact string match on the current device identifier, returning the first match. The
        /// result is null if deviceParams is null or nothing matches.
        /// </summary>
        public DisabledDeviceParam GetParamsForCurrentDevice()
        {
            string deviceID = DevicePerformance.Instance.GetCurrentStringIdentifier();
            if(deviceParams != null)
            {
                return Array.Find(deviceParams, x=>x.deviceIdentifier == deviceID);
            }
            return null;
        }

        /// <summary>
        /// Titles "classes" and "devices" are case-sensitive, while the "clear" keyword is not. A
        /// repeated section overwrites the earlier one, and unknown titles are ignored.
        /// </summary>
        public static DisabledFunctionalityParams ParseFromString(string toParse)
        {
            if (toParse == null)
            {
                return null;
            }
            
            toParse = Regex.Replace(toParse, @"\s+", string.Empty);
            DisabledFunctionalityParams retVal = null;
            string[] localSplit = toParse.Split(new char[]{separatorMain}, StringSplitOptions.RemoveEmptyEntries);

            if(localSplit.Length > 0)
            {
                retVal = new DisabledFunctionalityParams();

                for(int i = 0; i < localSplit.Length; ++i)
                {
                    if(!string.IsNullOrEmpty(localSplit[i]))
                    {
                        string[] localPair = localSplit[i].Split(new char[]{separatorTitle}, StringSplitOptions.RemoveEmptyEntries);
                        // Exactly two parts are required, so a section containing a second '=' is
                        // ignored entirely.
                        if(localPair.Length == 2)
                        {
                            if(localPair[0] == titleClasses)
                            {
                                if(IsClearing(localPair[1]))
                                {
                                    retVal.clearClassSettings = true;
                                }
                                else
                                {
                                    retVal.classParams = ParseClasses(localPair[1]);
                                }
                            }
                            else if(localPair[0] == titleDevices)
                            {
                                if(IsClearing(localPair[1]))
                                {
                                    retVal.clearDeviceSettings = true;
                                }
                                else
                                {
                                    retVal.deviceParams = ParseDevices(localPair[1]);
                                }
                            }
                        }
                    }
                }
                // Returns null rather than an empty object, so callers can treat it as "no remote
                // settings".
                if(!retVal.ClassDefined && !retVal.DevicesDefined)
                {
                    retVal = null;
                }
            }
            
            return retVal;
        }

        private static bool IsClearing(string elements)
        {
            return string.Equals(elements, clearKeyword, StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Example: "NONE@a:1@b:2" becomes class NONE with {a:"1", b:"2"}. "NONE" alone gets null
        /// parameters. An unknown class name skips that element.
        /// </summary>
        private static DisabledClassParam[] ParseClasses(string toParse)
        {
            string[] localSplit = toParse.Split(new char[]{separatorElements}, StringSplitOptions.RemoveEmptyEntries);

            List<DisabledClassParam> results = new List<DisabledClassParam>();

            for(int i = 0; i < localSplit.Length; ++i)
            {
                string[] elements = localSplit[i].Split(new char[]{separatorParams}, StringSplitOptions.RemoveEmptyEntries);
                if(elements.Length > 0)
                {
                    DisabledClassParam localClass = new DisabledClassParam();
                    if(Enum.IsDefined(typeof(DevicePerformanceClass), elements[0]))
                    {
                        localClass.performanceClass = (DevicePerformanceClass)Enum.Parse(typeof(DevicePerformanceClass), elements[0], true);
                    }
                    else
                    {
                        continue;
                    }
                    if(elements.Length > 1)
                    {
                        localClass.parameters = new Dictionary<string, string>();
                        for(int k = 1; k < elements.Length; ++k)
                        {
                            // Pairs that do not split into exactly two parts, such as "a" or
                            // "a:1:2", are dropped. A repeated key keeps the last value.
                            string[] keyVal = elements[k].Split(new char[]{separatorKeyVal}, StringSplitOptions.RemoveEmptyEntries);
                            if(keyVal.Length == 2)
                            {
                                localClass.parameters[keyVal[0]] = keyVal[1];
                            }
                        }
                    }
                    else
                    {
                        localClass.parameters = null;
                    }
                    results.Add(localClass);
                }
            }

            // Null instead of an empty array keeps ClassDefined false when no element was valid.
            if(results.Count > 0)
            {
                return results.ToArray();
            }
            return null;
        }

        /// <summary>
        /// Follows the same rules as ParseClasses, except that the first field is kept as a raw
        /// identifier string. It is accepted if it is an iOSDeviceType member name or contains a
        /// comma.
        /// </summary>
        private static DisabledDeviceParam[] ParseDevices(string toParse)
        {
            string[] localSplit = toParse.Split(new char[]{separatorElements}, StringSplitOptions.RemoveEmptyEntries);

            List<DisabledDeviceParam> results = new List<DisabledDeviceParam>();

            for(int i = 0; i < localSplit.Length; ++i)
            {
                string[] elements = localSplit[i].Split(new char[]{separatorParams}, StringSplitOptions.RemoveEmptyEntries);
                if(elements.Length > 0)
                {
                    DisabledDeviceParam localClass = new DisabledDeviceParam();
                    if(Enum.IsDefined(typeof(iOSDeviceType), elements[0]) || elements[0].Contains(","))
                    {
                        localClass.deviceIdentifier = elements[0];
                    }
                    else
                    {
                        continue;
                    }
                    if(elements.Length > 1)
                    {
                        localClass.parameters = new Dictionary<string, string>();
                        for(int k = 1; k < elements.Length; ++k)
                        {
                            string[] keyVal = elements[k].Split(new char[]{separatorKeyVal}, StringSplitOptions.RemoveEmptyEntries);
                            if(keyVal.Length == 2)
                            {
                                localClass.parameters[keyVal[0]] = keyVal[1];
                            }
                        }
                    }
                    else
                    {
                        localClass.parameters = null;
                    }
                    results.Add(localClass);
                }
            }

            // Null instead of an empty array keeps DevicesDefined false when no element was valid.
            if(results.Count > 0)
            {
                return results.ToArray();
            }
            return null;
        }
    }
    
    [Serializable]
    public class DisabledClassParam
    {
	    public DevicePerformanceClass performanceClass;
	    public Dictionary<string, string> parameters;

	    public DisabledClassParam()
	    {
	    }

	    public DisabledClassParam(DevicePerformanceClass performanceClass) : this(performanceClass, null)
	    {
	    }

	    public DisabledClassParam(DevicePerformanceClass performanceClass, Dictionary<string, string> parameters)
	    {
		    this.performanceClass = performanceClass;
		    this.parameters = parameters;
	    }
    }

    [Serializable]
    public class DisabledDeviceParam
    {
	    public string deviceIdentifier;
	    public Dictionary<string, string> parameters;

	    public DisabledDeviceParam()
	    {
	    }

	    public DisabledDeviceParam(iOSDeviceType deviceType) : this(deviceType, null)
	    {
	    }

	    public DisabledDeviceParam(iOSDeviceType deviceType, Dictionary<string, string> parameters)
            : this(deviceType.ToString(), parameters)
	    {
	    }

        public DisabledDeviceParam(string deviceIdentifier, Dictionary<string, string> parameters)
	    {
            this.deviceIdentifier = deviceIdentifier;
		    this.parameters = parameters;
	    }

	    /// <summary>
	    /// Returns null when the key is absent. Requires parameters to be non-null.
	    /// </summary>
	    public string GetParam(string parameterName)
	    {
		    string retVal;
		    parameters.TryGetValue(parameterName, out retVal);
		    return retVal;
	    }
    }
}
