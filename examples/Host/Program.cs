// The host's part: creates the plug-in, starts the renderer's root and reads the mesh.
// Usage: Host <plug-in list file> <log file> <file.mesh>
using System;
using System.Linq;
using OgreBindingCLI;

var plugin = new OgrePlugin();
plugin.CreateRoot(args[0], args[1], null);
using (var reader = plugin.CreateMeshReader(args[2]))
{
    var box = reader.BoundingBox;
    Console.WriteLine($"bounds: {box.Minimum} to {box.Maximum}");
    Console.WriteLine($"submeshes: {reader.GetSubMeshes().Count()}");
    var parents = reader.GetBoneHierarchy().ToList();
    var names = reader.GetBoneNames().ToList();
    for (int i = 0; i < names.Count; ++i)
        Console.WriteLine($"bone {i}: {names[i]}, parent {parents[i]}");
}
