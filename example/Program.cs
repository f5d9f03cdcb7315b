/*
 * Writes a single-hexahedron mesh to a temporary file, reloads it and prints its node, element and
 * exterior face counts. It then loads a project from the application directory and sets two
 * parameters on its evaluable point. It evaluates one field's "uz" component over "nodes" and
 * prints the values with their min and max. The same point then drives a whole-project evaluation
 * into a snapshot file, which is resumed and read back by node.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Melmedex.Rom.Interop.Configuration;
using Melmedex.Rom.Interop.Interfaces.Mesh;
using Melmedex.Rom.Interop.Mesh;
using Melmedex.Rom.Interop.Project;
using Melmedex.Rom.Interop.Snapshot;

namespace Melmedex.Rom.Interop.Example
{
    /// <summary>
    /// Builds and loads a one-block mesh, then loads block.romproject and evaluates its field.
    /// </summary>
    public static class Program
    {
        public static void Main()
        {
            string meshFile = Path.Combine(Path.GetTempPath(), "block.rommesh");
            // The node count, element count and connectivity size set here match the 8 nodes and
            // one 8-node element added below.
            using (var cfg = new MeshDataCfg { Unit = "mm" })
            {
                cfg.NodeDataCfg.Count = 8;
                StdElementDataCfg std = cfg.ElementDataCfg.ConfigureStdElementData();
                std.Count = 1;
                std.ConnectivityTableSize = 8;
                using IMeshBuilder builder = MeshFactory.CreateNewMesh(cfg);
                // The bits of id - 1 give the x, y and z corners of a unit cube, for example id 4
                // gives (1, 1, 0) and id 5 gives (0, 0, 1).
                for (int id = 1; id <= 8; id++)
                {
                    IList<double> xyz = builder.AddNode(id).Coordinates;
                    (xyz[0], xyz[1], xyz[2]) = ((id - 1) % 2, (id - 1) / 2 % 2, (id - 1) / 4);
                }
                IList<int> nodeIds = builder.AddStandardElement(1, ElementType.Hex8).NodeIds;
                // Reorders those bit-ordered corners so that 1, 2, 4, 3 goes around the z = 0 face
                // and 5, 6, 8, 7 goes around the z = 1 face.
                int[] hexahedron = { 1, 2, 4, 3, 5, 6, 8, 7 };
                for (int i = 0; i < 8; i++)
                {
                    nodeIds[i] = hexahedron[i];
                }
                builder.BuildExteriorMesh();
                builder.Save(meshFile);
            }
            using (IRomMesh mesh = MeshFactory.LoadMesh(meshFile))
            {
                Console.WriteLine($"Mesh: {mesh.NodeCount} nodes, {mesh.ElementCount} element, exterior mesh of {mesh.GetExteriorMesh().FaceCount} faces");
            }

            using var project = (Project.Project)ProjectFactory.LoadProject(Path.Combine(AppContext.BaseDirectory, "block.romproject"));
            EvaluablePoint point = project.ParametricSpace.EvaluablePoint;
            point.SetValue("load", 50);
            point.SetValue("temperature", 30);
            EvaluationData data = project.GetEvaluationData("nodes");
            project.Fields[0].Evaluate(point, "uz", data);
            // The min and max flags are computed here before GetScalarValue reads them below.
            data.ComputeScalarValues(ScalarProcessingFlag.RomScalarMin | ScalarProcessingFlag.RomScalarMax);
            Console.WriteLine($"uz at load 50, temperature 30: {string.Join(", ", data.Values)}" +
                              $" (min {data.GetScalarValue(ScalarProcessingFlag.RomScalarMin)}, max {data.GetScalarValue(ScalarProcessingFlag.RomScalarMax)})");

            string snapshotFile = Path.Combine(Path.GetTempPath(), "block.snapshot");
            project.EvaluateWholeProject(point, snapshotFile);
            using var snapshot = new Snapshot.Snapshot();
            snapshot.Resume(snapshotFile);
            SnapshotComponentData uz = snapshot.GetComponentData("uz", "nodes");
            // Indices run up to AssignedEntityValueCount, and each index yields a node id and its
            // value.
            Console.WriteLine("Snapshot uz by node: " + string.Join(", ", Enumerable.Range(0, (int)uz.AssignedEntityValueCount).Select(i =>
            {
                uz.GetValue((uint)i, out uint node, out double value);
                return $"{node}: {value}";
            })));
        }
    }
}
