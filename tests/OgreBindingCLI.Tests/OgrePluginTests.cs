/*
 * Drives OgrePlugin as the host would, against the mesh and skeleton in the sample folder under
 * the test's base directory and against files written to fresh temp folders. The root tests read
 * back the log that the plug-in list parser writes. The mesh tests check bounds, submesh count,
 * bone order and parents, header rejection, and a mesh whose skeleton lookup fails.
 */
using System;
using System.IO;
using System.Linq;
using System.Numerics;
using OgreBindingCLI;
using Xunit;

namespace OgreBindingCLI.Tests
{
    /// <summary>
    /// Through OgrePlugin, as the host calls it.
    /// </summary>
    public class OgrePluginTests
    {
        private static readonly string Sample = Path.Combine(AppContext.BaseDirectory, "sample");

        private static string TempFolder()
        {
            // Each call makes a new folder named by a fresh GUID's 32 hex digits, so no test sees
            // another's files; the folders are not deleted.
            string folder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            return folder;
        }

        [Fact]
        public void CreateRootLogsEachPluginOfTheListWithItsFolder()
        {
            string folder = TempFolder();
            string list = Path.Combine(folder, "plugins.cfg"), log = Path.Combine(folder, "ogre.log");
            // PluginFolder is joined to each Plugin value with Path.Combine, so the log holds
            // /opt/ogre/RenderSystem_GL rather than the bare name.
            File.WriteAllLines(list, new[] { "PluginFolder=/opt/ogre", "Plugin=RenderSystem_GL", "Plugin=Plugin_ParticleFX" });

            new OgrePlugin().CreateRoot(list, log, null);

            string text = File.ReadAllText(log);
            Assert.Contains("/opt/ogre/RenderSystem_GL", text);
            Assert.Contains("/opt/ogre/Plugin_ParticleFX", text);
        }

        [Fact]
        public void CreateRootWithoutPluginListLogsItAndGoesOn()
        {
            string folder = TempFolder();
            string log = Path.Combine(folder, "ogre.log");

            // A missing list adds only one log line; CreateRoot still writes the log and returns
            // without throwing.
            new OgrePlugin().CreateRoot(Path.Combine(folder, "missing.cfg"), log, null);

            Assert.Contains("missing.cfg not found, plug-in loading is off", File.ReadAllText(log));
        }

        [Fact]
        public void MeshReaderGivesBoundsAndSubMeshesAndReadsAgainAfterDisposingTwice()
        {
            var plugin = new OgrePlugin();
            string mesh = Path.Combine(Sample, "figure.mesh");
            using (var open = plugin.CreateMeshReader(mesh))
            {
                for (int pass = 0; pass < 2; ++pass)
                {
                    using (var reader = plugin.CreateMeshReader(mesh))
                    {
                        Assert.Equal(new Vector3(-1, 0, -0.5f), reader.BoundingBox.Minimum);
                        Assert.Equal(new Vector3(1, 3, 0.5f), reader.BoundingBox.Maximum);
                        Assert.Equal(2, reader.GetSubMeshes().Count());
                        // Dispose runs here and again at the end of the using block, so each pass
                        // disposes its reader twice.
                        reader.Dispose();
                    }
                }

                // A second Dispose leaves the sample folder to the open reader, so a copy elsewhere
                // still finds its skeleton there.
                string copy = Path.Combine(TempFolder(), "figure.mesh");
                File.Copy(mesh, copy);
                // The copy's own folder holds no skeleton, so five bones here mean the lookup
                // still finds figure.skeleton in the sample folder.
                using (var reader = plugin.CreateMeshReader(copy))
                {
                    Assert.Equal(5, reader.GetBoneNames().Count());
                }
            }
        }

        [Fact]
        public void MeshReaderGivesBonesInPreorderWithTheirParents()
        {
            using (var reader = new OgrePlugin().CreateMeshReader(Path.Combine(Sample, "figure.mesh")))
            {
                Assert.Equal(new[] { "Root", "Leg.L", "Spine", "Head", "Arm.L" }, reader.GetBoneNames());
                // 65535 (ushort.MaxValue) marks the root; 0 and 2 are the places of Root and Spine
                // in the name list, so Leg.L and Spine hang from Root, and Head and Arm.L from
                // Spine.
                Assert.Equal(new ushort[] { 65535, 0, 0, 2, 2 }, reader.GetBoneHierarchy());
            }
        }

        [Fact]
        public void MeshReaderRejectsMissingFileAndFileWithoutMeshHeader()
        {
            var plugin = new OgrePlugin();
            string folder = TempFolder();
            // File.OpenRead throws before any header is checked.
            Assert.Throws<FileNotFoundException>(() => plugin.CreateMeshReader(Path.Combine(folder, "none.mesh")));

            string skeletonAsMesh = Path.Combine(folder, "figure.mesh");
            File.Copy(Path.Combine(Sample, "figure.skeleton"), skeletonAsMesh);
            // The skeleton's header text starts with [Serializer_v, not [MeshSerializer_v, so Open
            // rejects it.
            Assert.Throws<InvalidDataException>(() => plugin.CreateMeshReader(skeletonAsMesh));
        }

        [Fact]
        public void MeshWhoseSkeletonIsAbsentKeepsItsBoundsAndHasNoBones()
        {
            string mesh = Path.Combine(TempFolder(), "figure.mesh");
            File.Copy(Path.Combine(Sample, "figure.mesh"), mesh);

            using (var reader = new OgrePlugin().CreateMeshReader(mesh))
            {
                Assert.Equal(new Vector3(1, 3, 0.5f), reader.BoundingBox.Maximum);
                // Find returns null for the skeleton, so Root stays null and both bone lists are
                // empty, while the bounds still come from the mesh file.
                Assert.Empty(reader.GetBoneNames());
                Assert.Empty(reader.GetBoneHierarchy());
            }
        }
    }
}
