/*
 * Swaps material shaders according to the device's performance class or iOS device type. After
 * application start-up and each level load, it records every material used by renderers in the
 * scene under a key made of its shader name plus, for Standard shaders, the blend mode.
 * SetParameters builds a map from such keys to replacement shaders, and changeShaders applies that
 * map to the recorded materials. Materials recorded earlier that are no longer found in the scene
 * get their configured base shader back. Recorded keys are kept across refreshes, so a material
 * that has already been swapped still matches its original configuration entry.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Performance;
using ParkingGame.Gameplay;

public class ChangeShadersOnTargetPerformance : ChangeParametersOnTargetPerformanceBaseClass
{
    public enum StandardShaderMode
    {
        Opaque,
        Cutout,
        Fade,
        Transparent
    }

    [System.Serializable]
    public class ShaderQualityCahnge
    {
        public Shader baseShader;
        public StandardShaderMode mode;
        public ShaderQualityPair[] shaderQualityPair;
        public ShaderDeviceTypePair[] shaderDeviceTypePair;
    }
    [System.Serializable]
    public class ShaderQualityPair
    {
        public DevicePerformanceClass devicePerformance;
        public Shader changeToShader;
    }
    [System.Serializable]
    public class ShaderDeviceTypePair
    {
        public iOSDeviceType deviceType;
        public Shader changeToShader;
    }

    public ShaderQualityCahnge[] shaderQualityChange;

    /// <summary>
    /// Keys shared by InitFunctionalityParams, which writes them, and SetParameters, which looks
    /// them up.
    /// </summary>
    readonly string qualityChagned = "qualityChanged";
    readonly string deviceTypeChanged = "deviceTypeChanged";

    /// <summary>
    /// Maps each material to the shader-and-mode key it had when first seen. Entries are carried
    /// over on each refresh, so the key stays the original one even after the shader has been
    /// replaced.
    /// </summary>
    public Dictionary<Material, string> gameObjectsBaseShaderList = new Dictionary<Material, string>();
    /// <summary>
    /// Maps an original shader-and-mode key to its replacement shader. SetParameters rebuilds it on
    /// every call.
    /// </summary>
    protected Dictionary<string, Shader> shadersPair = new Dictionary<string, Shader>();


    /// <summary>
    /// base.Awake is not called here. It runs from InitQuality, either straight away or once
    /// ApplicationInitialization raises its event.
    /// </summary>
    protected override void Awake()
    {
        shadersPair = new Dictionary<string, Shader>();
        if(ApplicationInitialization.IsInitialized)
        {
            InitQuality();
        }
        else
        {
            ApplicationInitialization.InitializedEvent += InitQuality;
        }
    }

    void InitQuality()
    {
        // Unsubscribing makes the event-driven path run only once. It does no harm when
        // InitQuality is called directly.
        ApplicationInitialization.InitializedEvent -= InitQuality;

        functionality = PerformanceFunctionality.NONE;

        // Without a GameManager, the component waits for a scene load. Otherwise it handles the
        // current state at once: the empty scene name skips the menu branch and subscribes to
        // LevelLoaded.
        if (GameManager.Instance == null)
        {
            UnitySceneManager.LoadSceneFinished += HandleLoadSceneFinished;
        }
        else
        {
            HandleLoadSceneFinished(string.Empty);
        }

        base.Awake();
    }

    void HandleLoadSceneFinished (string obj)
    {
        // The menu scene applies the shaders straight away. Other scenes wait until GameManager
        // reports that the level has loaded.
        if (obj == "menu")
        {
            LevelLoaded();
        }
        else if (GameManager.Instance != null)
        {
            GameManager.Instance.LevelLoaded += HandleLevelLoaded;
        }
    }

    protected override void OnDestroy()
    {
        base.OnDestroy();
        UnitySceneManager.LoadSceneFinished -= HandleLoadSceneFinished;
        if (GameManager.Instance != null)
        {
            GameManager.Instance.LevelLoaded -= HandleLevelLoaded;
        }
    }

    void HandleLevelLoaded ()
    {
        LevelLoaded();
    }

    void LevelLoaded ()
    {
        UpdateGameObjectList();
        changeShaders();
    }

    protected override bool SetParameters(Dictionary<string, string> parameters)
    {
        // A fresh map drops any mapping left from an earlier class. The class key is checked
        // first, so when both keys are present the device key is ignored. Add throws if two
        // configuration entries with the same base shader and mode match the same value.
        shadersPair = new Dictionary<string, Shader>();
        string classStr;
        if (parameters.Keys.Contains(qualityChagned))
        {
            classStr = parameters[qualityChagned];
            for (int i = 0; i < shaderQualityChange.Length; i++)
            {
                for (int j = 0; j < shaderQualityChange[i].shaderQualityPair.Length; j++)
                {
                    if (shaderQualityChange[i].shaderQualityPair[j].devicePerformance.ToString() == classStr)
                    {
                        shadersPair.Add(ShaderAndModeName(shaderQualityChange[i].baseShader, shaderQualityChange[i].mode), shaderQualityChange[i].shaderQualityPair[j].changeToShader);
                    }
                }
            }
        }
        else if (parameters.Keys.Contains(deviceTypeChanged))
        {
            classStr = parameters[deviceTypeChanged];
            for (int i = 0; i < shaderQualityChange.Length; i++)
            {
                for (int j = 0; j < shaderQualityChange[i].shaderDeviceTypePair.Length; j++)
                {
                    if (shaderQualityChange[i].shaderDeviceTypePair[j].deviceType.ToString() == classStr)
                    {
                        shadersPair.Add(ShaderAndModeName(shaderQualityChange[i].baseShader, shaderQualityChange[i].mode), shaderQualityChange[i].shaderDeviceTypePair[j].changeToShader);
                    }
                }
            }
        }

        // Applies the new mapping to the materials already recorded straight away; a mapping found
        // counts as set even before any material is recorded.
        return changeShaders() || shadersPair.Count > 0;
    }

    /// <summary>
    /// Returns true when any recorded material's original key has a mapping, even if the material
    /// already uses the target shader. A shader is assigned, and the render queue reset, only when
    /// it differs from the current one.
    /// </summary>
    bool changeShaders()
    {
        var result = false;
        if (shadersPair.Count > 0)
        {
            foreach (var kvp in gameObjectsBaseShaderList)
            {
                if (gameObjectsBaseShaderList.Keys.Contains(kvp.Key) &&
                    shadersPair.Keys.Contains(kvp.Value))
                {
                    result = true;
                    if (kvp.Key.shader != shadersPair[kvp.Value])
                    {
                        kvp.Key.shader = shadersPair[kvp.Value];
                        ParkingGame.Util.setBackStandardShaderRenderQueue (kvp.Key);
                    }
                }
            }
        }
        return result;
    }

    protected void UpdateGameObjectList()
{
    // A material shared by several renderers is recorded only once.
    Renderer[] rr = FindObjectsOfType(typeof(Renderer)) as Renderer[];
    var gameObjectsTempShaderList = new Dictionary<Material, string>();
    if (rr != null)
    {
        foreach (var meshRenderer in rr)
        {
            foreach (var material in meshRenderer.sharedMaterials)
            {
                if (material != null && !gameObjectsTempShaderList.Keys.Contains(material))
                {
                    // A material that is already recorded keeps its stored key. Calling
                    // ExShaderName on a material that has already been swapped would return the
                    // name of the replacement shader instead.
                    if (gameObjectsBaseShaderList.Keys.Contains(material))
                    {
                        gameObjectsTempShaderList.Add(material, gameObjectsBaseShaderList[material]);
                    }
                    else
                    {
                        gameObjectsTempShaderList.Add(material, ExShaderName(material));
                    }
                }
            }
        }

        // These are materials recorded on an earlier pass that no renderer in the scene uses now.
        var shadersToReturn = gameObjectsBaseShaderList.Where(p => !gameObjectsTempShaderList.Any(p2 => p2.Key == p.Key));

        // Restores the configured base shader on materials that left the scene.
        foreach (var p in shadersToReturn)
        {
            // Only the first configuration entry whose base key matches is used. If no entry
            // matches, the material is left as it is.
            var entry = shaderQualityChange.FirstOrDefault(s => s.baseShader != null && ShaderAndModeName(s.baseShader, s.mode) == p.Value);
            if (p.Key != null && entry != null && p.Key.shader != entry.baseShader)
            {
                p.Key.shader = entry.baseShader;
                ParkingGame.Util.setBackStandardShaderRenderQueue (p.Key);
            }
        }

        // The record now holds only the materials found in this pass.
        gameObjectsBaseShaderList = gameObjectsTempShaderList;
    }
    else
    {
        // If the renderer array is null, the record is cleared without restoring any shader.
        gameObjectsBaseShaderList = new Dictionary<Material, string>();
    }

}

    /// <summary>
    /// The func argument is not used, and the type is always QUALITY_SETTINGS. One entry is made
    /// for each distinct performance class and each distinct device type. Its value is the enum
    /// name, which SetParameters compares against the configured pairs.
    /// </summary>
    protected override void InitFunctionalityParams(PerformanceFunctionality func)
    {
        localParameters = new DisabledFunctionalityParams();
        localParameters.functionalityType = PerformanceFunctionality.QUALITY_SETTINGS;

        List<DisabledClassParam> classParams = new List<DisabledClassParam>();
        List<DisabledDeviceParam> devicesParams = new List<DisabledDeviceParam>();

        if (shaderQualityChange.Length > 0)
        {
            for (var i = 0; i < shaderQualityChange.Length; i++) 
            {
                for (var j = 0; j < shaderQualityChange[i].shaderQualityPair.Length; j++)
                {
                    if (!classParams.Exists(l=>l.performanceClass == shaderQualityChange[i].shaderQualityPair[j].devicePerformance))
                    {
                        var temp                         = new DisabledClassParam();
                        temp.performanceClass            = shaderQualityChange[i].shaderQualityPair[j].devicePerformance;
                        temp.parameters                  = new Dictionary<string, string>();
                        temp.parameters[qualityChagned] = shaderQualityChange[i].shaderQualityPair[j].devicePerformance.ToString();
                        classParams.Add(temp);
                    }
                }

                for (int j = 0; j < shaderQualityChange[i].shaderDeviceTypePair.Length; j++)
                {
                    if (!devicesParams.Exists(l=>l.deviceIdentifier == shaderQualityChange[i].shaderDeviceTypePair[j].deviceType.ToString()))
                    {
                        var temp                         = new DisabledDeviceParam();
                        temp.deviceIdentifier            = shaderQualityChange[i].shaderDeviceTypePair[j].deviceType.ToString();
                        temp.parameters                  = new Dictionary<string, string>();
                        temp.parameters[deviceTypeChanged] = shaderQualityChange[i].shaderDeviceTypePair[j].deviceType.ToString();
                        devicesParams.Add(temp);

                    }
                }
            }
            localParameters.classParams = classParams.ToArray();
            localParameters.deviceParams = devicesParams.ToArray();

        }
    }

    string ExShaderName (Material mat) {
        // The float _Mode is cast to the enum. For example, a Standard material with _Mode 2 gives
        // "Standard_Fade", while a shader named "Unlit/Texture" keeps its plain name.
        return mat.shader.name + ((mat.shader.name == "Standard" || mat.shader.name == "Standard (Specular setup)") ? "_" + (StandardShaderMode)(int)mat.GetFloat ("_Mode") : string.Empty);
    }

    /// <summary>
    /// This builds keys in the same format as ExShaderName, but from configuration data, so the two
    /// can be compared.
    /// </summary>
    string ShaderAndModeName (Shader shader, StandardShaderMode mode) {
        return shader.name + ((shader.name == "Standard" || shader.name == "Standard (Specular setup)") ? "_" + mode.ToString() : string.Empty);
    }

}
