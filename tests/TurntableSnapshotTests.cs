using System.IO;
using System.Linq;
using BalsaCore.Tools;
using SixLabors.ImageSharp;
using SixLabors.ImageSharp.Formats.Gif;
using SixLabors.ImageSharp.PixelFormats;
using UnityEngine;
using Xunit;

public class TurntableSnapshotTests : SceneTest
{
    [Fact]
    public void WritesOneOrbitAsGifThenRemovesCamera()
    {
        var path = Path.GetTempFileName();
        try
        {
            var pivot = new Vector3(10, 5, -3);
            int done = 0;
            TurntableSnapshot.GenerateSnapshot(pivot, path, () => done++);
            var cam = Object.FindObjectsOfType<Camera>().Single();
            // the camera sits 3 from the pivot, above it, facing it
            Assert.Equal(3f, Vector3.Distance(cam.transform.position, pivot), 3);
            Assert.True(cam.transform.position.y > pivot.y);
            AssertNear((pivot - cam.transform.position).normalized, cam.transform.forward);
            Step(5);
            AssertNear((pivot - cam.transform.position).normalized, cam.transform.forward);
            Step(75);
            Assert.Equal(0, done);
            Step();
            Assert.Equal(1, done);
            Assert.Empty(Object.FindObjectsOfType<Camera>());

            using var gif = Image.Load<Rgba32>(path);
            Assert.Equal((512, 288, 80), (gif.Width, gif.Height, gif.Frames.Count));
            Assert.Equal(6, gif.Frames[40].Metadata.GetGifMetadata().FrameDelay);
            var px = gif.Frames[40][100, 100];
            Assert.Equal((29, 32, 34), (px.R, px.G, px.B));
        }
        finally { File.Delete(path); }
    }
}
