// Stand-ins for the outside packages the project uses: NaughtyAttributes (inspector attributes),
// FMODUnity (an event emitter's play state and parameters, no sound), XDPaint (its blending modes)
// and uGIF (a camera that keeps its frames and writes an animated GIF through ImageSharp).
using System;
using System.Collections.Generic;
using System.Linq;
using SixLabors.ImageSharp;
using SixLabors.ImageSharp.Formats.Gif;
using SixLabors.ImageSharp.PixelFormats;
using UnityEngine;

namespace NaughtyAttributes
{
    public enum EButtonEnableMode { Always, Editor, Playmode }

    [AttributeUsage(AttributeTargets.Method)]
    public class ButtonAttribute : Attribute
    {
        public ButtonAttribute(string text = null, EButtonEnableMode enabledMode = EButtonEnableMode.Always) { }
    }

    [AttributeUsage(AttributeTargets.Field | AttributeTargets.Property)] public class ShowIfAttribute : Attribute { public ShowIfAttribute(string condition) { } }
    [AttributeUsage(AttributeTargets.Field | AttributeTargets.Property)] public class EnableIfAttribute : Attribute { public EnableIfAttribute(string condition) { } }
    [AttributeUsage(AttributeTargets.Field | AttributeTargets.Property)] public class DisableIfAttribute : Attribute { public DisableIfAttribute(string condition) { } }
    [AttributeUsage(AttributeTargets.Field | AttributeTargets.Property)] public class ReadOnlyAttribute : Attribute { }
    [AttributeUsage(AttributeTargets.Field)] public class DropdownAttribute : Attribute { public DropdownAttribute(string valuesName) { } }
    [AttributeUsage(AttributeTargets.Field, AllowMultiple = true)] public class OnValueChangedAttribute : Attribute { public OnValueChangedAttribute(string callbackName) { } }
}

namespace FMODUnity
{
    [Serializable]
    public class ParamRef
    {
        public string Name;
        public float Value;
    }

    public class StudioEventEmitter : MonoBehaviour
    {
        public ParamRef[] Params = new ParamRef[0];
        bool playing;

        public void Play() => playing = true;
        public void Stop() => playing = false;
        public bool IsPlaying() => playing;

        public void SetParameter(string name, float value, bool ignoreseekspeed = false)
        {
            var param = Params.FirstOrDefault(p => p.Name == name);
            if (param == null) Params = Params.Append(param = new ParamRef { Name = name }).ToArray();
            param.Value = value;
        }
    }
}

namespace XDPaint
{
    public enum ColorBlendingMode { Lerp, Usual, Mask, DarkAtBack, DarkAtFront }
}

namespace uGIF
{
    /// <summary>Keeps each rendered frame of its camera and encodes them as one looping GIF.</summary>
    public class GIFCamera : MonoBehaviour
    {
        public Camera cam;
        readonly List<Rgba32[]> frames = new List<Rgba32[]>();
        RenderTexture target;

        public void Init(RenderTextureDescriptor descriptor)
        {
            target = new RenderTexture(descriptor);
            cam.targetTexture = target;
            frames.Clear();
        }

        public void RenderFrame()
        {
            cam.Render();
            frames.Add(target.pixels.Select(c => new Rgba32(c.r, c.g, c.b, 1f)).ToArray());
        }

        /// <summary>Each frame shows for 1/fps seconds; quality is the colour sampling factor, unused by ImageSharp's quantizer.</summary>
        public void Encode(string path, float fps, int quality)
        {
            int delay = Mathf.RoundToInt(100f / fps);
            using var gif = new Image<Rgba32>(target.width, target.height);
            gif.Metadata.GetGifMetadata().RepeatCount = 0;
            foreach (var pixels in frames)
            {
                // the engine's rows run bottom to top, an image's top to bottom
                var rows = new Rgba32[pixels.Length];
                for (int y = 0; y < target.height; y++)
                    Array.Copy(pixels, y * target.width, rows, (target.height - 1 - y) * target.width, target.width);
                using var frame = Image.LoadPixelData(rows, target.width, target.height);
                frame.Frames.RootFrame.Metadata.GetGifMetadata().FrameDelay = delay;
                gif.Frames.AddFrame(frame.Frames.RootFrame);
            }
            if (gif.Frames.Count > 1) gif.Frames.RemoveFrame(0);
            gif.SaveAsGif(path);
        }
    }
}
