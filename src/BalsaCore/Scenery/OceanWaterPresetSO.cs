/*
 * Holds a full set of ocean rendering parameters as a Unity asset, grouped into serializable
 * structs for waves, surface lighting, subsurface scattering, shore and deep foam, reflections,
 * fog and the underwater look. Each group is a plain value struct behind a public field with a
 * default initializer, so a newly created asset starts from a complete preset. Values saved in an
 * existing asset replace those defaults when it loads. The type holds data only and has no
 * methods; applying the values is up to the code that reads the asset.
 */
using UnityEngine;

namespace BalsaCore.Scenery
{
    public class OceanWaterPresetSO : ScriptableObject
    {
        /// <summary>
        /// WaveSettings is a struct, so copying waveSettings into a local gives an independent
        /// copy. Edits must be assigned back to the field to reach the asset.
        /// </summary>
        [System.Serializable]
        public struct WaveSettings 
        {
            [Tooltip("Height of the ocean - essentially sea level.")]
            public float waterHeight;  

            [Tooltip("Amplitude of the waves")]
            public float amplitude;

            [Tooltip("Frequency of the waves")]
            public float frequency;

            [Tooltip("Speed of the waves")]
            public float speed;

            [Tooltip("How pointy the waves are")]
            public float chop;

            /// <summary>
            /// The Range attributes here and below limit only the inspector sliders; values
            /// assigned from code are not clamped by them.
            /// </summary>
            [Tooltip("Smoothness of the ocean surface"), Range(1, 2)]
            public float smooth; 

            [Tooltip("Detail of the waves on the vertices (geometry)"), Range(1, 2)]
            public int vertComplexity;

            [Tooltip("Detail of the wave surface in the pixel shader"), Range(1, 4)]
            public int pixComplexity;

            [Tooltip("Direction of wave movement"), Range(0.0f, 359.0f)]
            public float direction;

            [Tooltip("Opposing waves give appearance of calm, directionless water")]
            public bool opposingWaves;
        }
        /// <summary>
        /// The defaults sit inside their ranges: pixComplexity is already at its upper limit of 4,
        /// and direction is 45 within 0 to 359.
        /// </summary>
        public WaveSettings waveSettings = new WaveSettings() 
        { 
            waterHeight = 0f, 
            amplitude = 1.6f, 
            frequency = 0.7f, 
            speed = 0.4f, 
            chop = 3f, 
            smooth = 1.5f, 
            vertComplexity = 2, 
            pixComplexity = 4, 
            direction = 45f, 
            opposingWaves = true 
        };

        [System.Serializable]
        public struct SurfaceFX
        {
            public Color waterColor;

            public bool enableSpecular;

            [Tooltip("Light object used to control specular direction")]
            public Light specularLight;

            [Range(0, 1)]
            public float specularBrightness;  

            [Tooltip("How concentrated the specular highlights are"), Range(2, 150)]
            public float specularPower;

            public Color specularColor;

            [Tooltip("How concentrated the reflections are"), Range(1, 10)]
            public float reflectPower;

            [Tooltip("How bright the reflections are"), Range(0, 2)]
            public float reflectBlend;

            public Color nightWaterColor;
        }
        /// <summary>
        /// nightWaterColor is left out of this initializer, so it starts as default(Color) with all
        /// four components zero. specularLight stays null until it is assigned.
        /// </summary>
        public SurfaceFX surfaceFX = new SurfaceFX() { waterColor = new Color(0.05f, 0.1f, 0.15f, 1f), specularLight = null, enableSpecular = true, specularBrightness = 0.75f, specularPower = 50f, specularColor = new Color(0.9f, 0.9f, 0.9f, 0.9f), reflectPower = 3.5f, reflectBlend = 0.7f};

        [System.Serializable]
        public struct SSSFX 
        {
            [Tooltip("Enable subsurface scatter")]
            public bool enableSSS;

            [Tooltip("Subsurface scatter color")]
            public Color subsurfaceColor;

            [Tooltip("Limit SSS to occer when wave is between viewer and light")]
            public bool enableSSSViewLimit;

            [Tooltip("SSS falloff curve")]
            public float SSSPower;

            [Tooltip("Amplitude at which SSS cuts off")]
            public float SSSThreshold;

            [Tooltip("Camera height above water at which point SSS is no longer visible")]
            public float SSSHeightCutoff;
        }
        /// <summary>
        /// The default subsurfaceColor equals the default waterColor above, (0.05, 0.1, 0.15, 1).
        /// </summary>
        public SSSFX subsurfaceFX = new SSSFX() { enableSSS = true, subsurfaceColor = new Color(0.05f, 0.1f, 0.15f, 1f), enableSSSViewLimit = false, SSSPower = 5.5f, SSSThreshold = 1.8f, SSSHeightCutoff = 100f };

        /// <summary>
        /// ShoreFoam and DeepFoam have no field of their own on the asset; they are reached only
        /// through shoreFX.shoreFoam and shoreFX.deepFoam.
        /// </summary>
        [System.Serializable]
        public struct ShoreFoam
        {
            [Tooltip("Scale for low frequency foam layer")]
            public float lowFreq;

            [Tooltip("Scale for high frequency foam layer")]
            public float highFreq;

            [Tooltip("Speed of foam animation")]
            public float speed;

            [Tooltip("Max depth for low frequency foam layer to appear")]
            public float depthLowFreq;

            [Tooltip("Max depth for high frequency foam layer to appear")]
            public float depthHighFreq;
        }

        [System.Serializable]
        public struct DeepFoam
        {
            [Tooltip("Enable deep foam for stormy ocean")]
            public bool enableDeepFoam;

            [Tooltip("Scale for low frequency foam layer")]
            public float lowFreq;

            [Tooltip("Scale for high frequency foam layer")]
            public float highFreq;

            [Tooltip("Speed of foam animation")]
            public float speed;

            [Tooltip("Amplitude at which foam begins")]
            public float threshold;

            [Tooltip("Power falloff curve for low frequency foam layer")]
            public float lowFreqPower;

            [Tooltip("Power falloff curve for high frequency foam layer")]
            public float highFreqPower;
        }

        [System.Serializable]
        public struct ShoreFX 
        {
            public bool enableShoreFX;

            public bool enableRefraction;

            public Color foamColor;

            public Color shallowColor;

            [Tooltip("ShallowColorMultiplier - allows way to brighten the shallow color")]
            public float shallowColorMultiplier;

            [Tooltip("Minimum wave amplidute - how high waves are coming up on shore. 0 will taper them to completely flat.")]
            public float minWaveAmp;

            public ShoreFoam shoreFoam;

            public DeepFoam deepFoam;

            [Tooltip("Clarity - higher values are clearer, allowing high view distance")]
            public float waterClarity;

            [Tooltip("Starting depth for when wave height begins to dampen going towards shore")]
            public float waveDampDepth;
        }
        /// <summary>
        /// All ten ShoreFX members get defaults here, including both nested foam structs. Deep foam
        /// starts disabled, while shore effects and refraction start enabled.
        /// </summary>
        public ShoreFX shoreFX = new ShoreFX() { enableShoreFX = true, enableRefraction = true, foamColor = new Color(0.71f, 0.914f, 0.95f, 1f), minWaveAmp = 0.4f, shoreFoam = new ShoreFoam() { lowFreq = 0.01875f, highFreq = 0.2f, speed = 0.4f, depthLowFreq = 8f, depthHighFreq = 6f}, deepFoam = new DeepFoam() { enableDeepFoam = false, lowFreq = 0.03f, highFreq = 0.4f, speed = 1f, threshold = 2.5f, lowFreqPower = 4f, highFreqPower = 12f}, waterClarity = 10f, waveDampDepth = 20f, shallowColor = new Color(0.5f,1f,0.85f,1f), shallowColorMultiplier = 2f};

        [System.Serializable]
        public struct ReflectFX 
        {
            [Tooltip("Sky to be reflected")]
            public Cubemap skybox;

            [Tooltip("Enable screenspace reflections")]
            public bool enableSSR;

            [Tooltip("Enable planar reflections (slower, better looking than SSR)")]
            public bool enablePlanarReflect;

            [Tooltip("Size of planar reflection texture")]
            public int reflectTexSize;

            [Tooltip("Distortion applied to reflections"), Range(0f, 1f)]
            public float reflectionDistortion;

            [Tooltip("Periodically capture skybox - useful for dynamic skies  **OVERRIDES skybox cubemap parameter above**")]
            public bool skyboxCapture;
        }
        /// <summary>
        /// skyboxCapture is left out, so it defaults to false, and the skybox cubemap starts as
        /// null.
        /// </summary>
        public ReflectFX reflectFX = new ReflectFX() { skybox = null, enableSSR = true, enablePlanarReflect = false, reflectTexSize = 512, reflectionDistortion = 0.5f };

        [System.Serializable]
        public struct FogSettings
        {
            [Tooltip("Sample the skybox at the horizon for fog color - allows smooth transition from ocean to sky")]
            public bool sampleSkyboxAtHorizon;

            [Tooltip("Offset where to grab horizon sample from.  Positive values are above horizon, negative values below")]
            public float horizonSampleOffset;

            [Tooltip("Turn the fog override settings on/off")]
            public bool overrideUnityFogSettings;

            [Tooltip("Fog color - overrides unity fog color if override box is checked above")]
            public Color overrideFogColor;
        }
        /// <summary>
        /// Of the two fog switches, only sampleSkyboxAtHorizon starts on. The override colour is
        /// still filled in, so it already has a value when the override is turned on.
        /// </summary>
        public FogSettings fogSettings = new FogSettings() { sampleSkyboxAtHorizon = true, horizonSampleOffset = 0.005f, overrideUnityFogSettings = false, overrideFogColor = new Color(0.725f, 0.804f, 0.824f, 1f)};

        [System.Serializable]
        public struct Underwater 
        {
            [Tooltip("Turn underwater rendering on/off - underwater rendering only visible in game mode")]
            public bool enableUnderwater;

            [Tooltip("Top color for underwater fog gradient")]
            public Color fogTop;

            [Tooltip("Bottom color for underwater fog gradient")]
            public Color fogBottom;

            [Tooltip("Color that is overlaid on the underwater pixels")]
            public Color overlayColor;

            [Tooltip("Color for the water 'thickness' when the water intersects the camera near plane")]
            public Color lipColor;

            [Tooltip("Color on the waves for light reflecting downwards")]
            public Color waveColor;

            [Tooltip("Distance fog density")]
            public float fogDensity;

            [Tooltip("Height fog density")]
            public float fogHeightDensity;
        }
        /// <summary>
        /// fogTop is the fogBottom colour times 1.2. Unity's Color multiply scales all four
        /// channels, which gives (0.3, 0.54, 0.51, 1.2).
        /// </summary>
        public Underwater underwater = new Underwater() { enableUnderwater = true, fogTop = new Color(0.25f,0.45f, 0.425f, 1f) * 1.2f, fogBottom = new Color(0.25f, 0.45f, 0.425f, 1f), overlayColor = new Color(0.659f, 1f, 1f, 1f), lipColor = new Color(0.375f, 0.675f, 0.639f, 1f), waveColor = new Color(0.25f, 0.5f, 0.5f, 1f), fogDensity = 0.2f, fogHeightDensity = 0.4f};
    }
}
