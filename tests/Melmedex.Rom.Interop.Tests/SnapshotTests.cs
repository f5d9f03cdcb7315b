/*
 * Tests snapshot files built from whole-project evaluations of the sample project at load 3, with
 * temperature left at its default of 2. It also tests per-component snapshot data, the point-keyed
 * snapshot cache and the statistics written from that cache. Helper methods evaluate a project
 * into a snapshot file, or copy a snapshot with a constant offset so the expected errors are
 * known. All files go into one shared folder under test-specific names.
 */
using System;
using System.IO;
using System.Linq;
using Melmedex.Rom.Interop.Exceptions;
using Melmedex.Rom.Interop.Project;
using Melmedex.Rom.Interop.Snapshot;
using Xunit;

namespace Melmedex.Rom.Interop.Tests
{
    public class SnapshotTests
    {
        /// <summary>
        /// The folder is created once for the whole class, so every file written into it needs a
        /// name that no other test uses.
        /// </summary>
        private static readonly string Folder = Path.GetDirectoryName(SampleProject.Write());

        /// <summary>
        /// Reads the values by index in the order they were assigned, up to
        /// AssignedEntityValueCount, and drops the entity ids.
        /// </summary>
        private static double[] ValuesOf(SnapshotComponentData data)
        {
            return Enumerable.Range(0, (int)data.AssignedEntityValueCount).Select(i =>
            {
                data.GetValue((uint)i, out uint _, out double value);
                return value;
            }).ToArray();
        }

        /// <summary>Evaluates the whole sample project at load 3 into a snapshot file.</summary>
        private static string EvaluateAtLoad3(Project.Project project, string name)
        {
            string file = Path.Combine(Folder, name);
            // Only load is set, so temperature evaluates at its default of 2.
            project.ParametricSpace.EvaluablePoint.SetValue("load", 3);
            project.EvaluateWholeProject(project.ParametricSpace.EvaluablePoint, file);
            return file;
        }

        /// <summary>Writes a snapshot of the prediction at load 3 plus the given offset on every value.</summary>
        private static string WriteShifted(string prediction, string name, double offset)
        {
            using var source = new Snapshot.Snapshot();
            source.Resume(prediction);
            using var shifted = new Snapshot.Snapshot();
            shifted.Initialize(source.Configuration);
            // These are all component and support pairs in the sample project: ux and uy on nodes,
            // and t on nodes and cells. Copying all of them leaves the copy fully assigned.
            foreach ((string component, string support) in new[] { ("ux", "nodes"), ("uy", "nodes"), ("t", "nodes"), ("t", "cells") })
            {
                SnapshotComponentData from = source.GetComponentData(component, support);
                for (uint i = 0; i < from.AssignedEntityValueCount; i++)
                {
                    from.GetValue(i, out uint entity, out double value);
                    // The entity ids are kept unchanged, so lookups by entity still work on the
                    // shifted copy.
                    shifted.GetComponentData(component, support).AddValue(entity, value + offset);
                }
            }
            string file = Path.Combine(Folder, name);
            shifted.Save(file);
            return file;
        }

        [Fact]
        public void WholeProjectIsEvaluatedIntoASnapshot()
        {
            using var project = (Project.Project)ProjectFactory.LoadProject(SampleProject.Write());
            using var snapshot = new Snapshot.Snapshot();
            snapshot.Resume(EvaluateAtLoad3(project, "whole.snapshot"));

            SnapshotComponentData ux = snapshot.GetComponentData("ux", "nodes");
            // The expected count of 3 is the size of the nodes support, and all three values have
            // been assigned.
            Assert.Equal(("ux", "nodes", 3u, 3u), (ux.ComponentId, ux.SupportId, ux.ExpectedEntityValueCount, ux.AssignedEntityValueCount));
            Assert.Equal(new double[] { 7, 5, 3 }, ValuesOf(ux));
            ux.GetValue(1, out uint entity, out double _);
            // Index 1 maps to entity 2 because the nodes support lists 1, 2, 3.
            Assert.Equal(2u, entity);
            // Cell entity 10 has the row 30 1 0, which gives 30+1·3=33.
            Assert.Equal(33, snapshot.GetComponentData("t", "cells").GetValueByEntityId(10));
            Assert.True(snapshot.Filled);

            // Disabling the temp field leaves it out of the next snapshot, so t on nodes is gone.
            // uy is 4, 0+0+2 and 0.
            project.Fields[1].Configuration.Disable();
            snapshot.Resume(EvaluateAtLoad3(project, "disabled.snapshot"));
            Assert.Equal(new double[] { 4, 2, 0 }, ValuesOf(snapshot.GetComponentData("uy", "nodes")));
            Assert.Throws<RomException>(() => snapshot.GetComponentData("t", "nodes"));
        }

        [Fact]
        public void PredictionErrorIsPredictionMinusReference()
        {
            using var project = (Project.Project)ProjectFactory.LoadProject(SampleProject.Write());
            string reference = WriteShifted(EvaluateAtLoad3(project, "prediction.snapshot"), "reference.snapshot", 0.5);
            string error = Path.Combine(Folder, "error.snapshot");

            project.EvaluateWholeProjectPredictionError(project.ParametricSpace.EvaluablePoint, reference, error);

            using var snapshot = new Snapshot.Snapshot();
            snapshot.Resume(error);
            // The error is prediction minus reference, and the reference is the prediction plus
            // 0.5, so every value is -0.5.
            Assert.Equal(new[] { -0.5, -0.5, -0.5 }, ValuesOf(snapshot.GetComponentData("ux", "nodes")));
            Assert.Equal(new[] { -0.5, -0.5 }, ValuesOf(snapshot.GetComponentData("t", "cells")));
        }

        [Fact]
        public void SnapshotWrittenByHandIsSavedAndResumed()
        {
            using var project = (Project.Project)ProjectFactory.LoadProject(SampleProject.Write());
            string file = WriteShifted(EvaluateAtLoad3(project, "source.snapshot"), "by-hand.snapshot", 1);

            using var resumed = new Snapshot.Snapshot();
            resumed.Resume(file);
            Assert.True(resumed.Filled);
            Assert.Equal(new double[] { 8, 6, 4 }, ValuesOf(resumed.GetComponentData("ux", "nodes")));

            SnapshotComponentData cells = resumed.GetComponentData("t", "cells");
            // Clearing one component's values makes Filled false, because that component no longer
            // has all its values assigned.
            cells.ClearMemory();
            Assert.Equal(0u, cells.AssignedEntityValueCount);
            Assert.False(resumed.Filled);
        }

        [Fact]
        public void ComponentDataRefusesWrongEntitiesAndIndexes()
        {
            using var project = (Project.Project)ProjectFactory.LoadProject(SampleProject.Write());
            using var source = new Snapshot.Snapshot();
            source.Resume(EvaluateAtLoad3(project, "errors.snapshot"));
            using var snapshot = new Snapshot.Snapshot();
            snapshot.Initialize(source.Configuration);
            SnapshotComponentData cells = snapshot.GetComponentData("t", "cells");

            cells.AddValue(10, 1);
            // An entity can be assigned only once. Entity 30 is rejected because it is not in the
            // cells support, whose entities are 10 and 20.
            Assert.Throws<RomException>(() => cells.AddValue(10, 2));
            cells.AddValue(20, 2);
            Assert.Throws<RomException>(() => cells.AddValue(30, 3));
            // Only two values are assigned, so index 2 is out of range.
            Assert.Throws<RomException>(() => cells.GetValue(2, out _, out _));
            Assert.Throws<RomException>(() => cells.GetValueByEntityId(30));
            // ux belongs to disp, which has no cells support.
            Assert.Throws<RomException>(() => snapshot.GetComponentData("ux", "cells"));
            Assert.Throws<RomException>(() => snapshot.GetComponentData("missing", "nodes"));
        }

        [Fact]
        public void SnapshotCacheKeepsOneEntryAnInputPoint()
        {
            string file = Path.Combine(Folder, Guid.NewGuid().ToString("N") + ".cache");
            using var cache = new SnapshotCache();
            using var a = new UserPoint();
            a.SetValue("load", 1);
            a.SetValue("temperature", 2);
            using var b = new UserPoint();
            // CopyTo makes b equal to a; setting load to 5 afterwards makes b a different input.
            a.CopyTo(b);
            Assert.True(a.Equals(b));
            b.SetValue("load", 5);
            using var output = new UserPoint();
            output.SetValue("stress", 9);

            Assert.True(cache.Push(a, output, "a.snapshot"));
            // A second push with an input already in the cache is refused and leaves the first
            // entry as it was.
            Assert.False(cache.Push(a, b, "again.snapshot"));
            Assert.True(cache.Push(b, b, "b.snapshot"));
            Assert.Equal(new[] { "a.snapshot", "b.snapshot" }, cache.Entries.Select(e => e.SnapshotFile));
            SnapshotCacheEntry pulled = cache.Pull(a);
            Assert.Equal((1.0, 9.0), (pulled.InputPoint.GetValue("load"), pulled.OutputPoint.GetValue("stress")));
            // The entry for b stores b as its output, so the output reads load 5.
            Assert.Equal(5, cache.Entries[1].OutputPoint.GetValue("load"));

            Assert.True(cache.Update(b, output, "b2.snapshot"));
            Assert.Equal("b2.snapshot", cache.Pull(b).SnapshotFile);
            // Update accepts a null output, and the entry then has no output point.
            Assert.True(cache.Update(a, null, "a.snapshot"));
            Assert.Null(cache.Pull(a).OutputPoint);
            // The hash is taken before the changes below, and the resumed file must give the same
            // value.
            int hash = cache.GetHash();
            cache.Save(file);

            // RemoveParameter strips temperature from the stored points. a still has a
            // temperature, so it no longer matches any entry.
            cache.RemoveParameter("temperature");
            Assert.False(cache.Entries[0].InputPoint.HasValue("temperature"));
            Assert.Null(cache.Pull(a));
            // Only b's entry uses b2.snapshot, so one entry is removed.
            Assert.Equal(1u, cache.RemoveEntriesWithSnapshot("b2.snapshot"));
            Assert.Single(cache.Entries);
            cache.Clear();
            Assert.Empty(cache.Entries);
            // Update returns false when no entry matches the input.
            Assert.False(cache.Update(a, null, "none"));

            using var resumed = new SnapshotCache();
            resumed.Resume(file);
            Assert.Equal(hash, resumed.GetHash());
            Assert.Equal(9, resumed.Pull(b).OutputPoint.GetValue("stress"));
            a.Clear();
            Assert.False(a.HasValue("load"));
        }

        [Fact]
        public void StatisticsCompareTheProjectWithTheCachedSnapshots()
        {
            using var project = (Project.Project)ProjectFactory.LoadProject(SampleProject.Write());
            string exact = EvaluateAtLoad3(project, "exact.snapshot");
            WriteShifted(exact, "shifted.snapshot", 2);
            using var cache = new SnapshotCache();
            using var point = new UserPoint();
            point.SetValue("load", 3);
            cache.Push(point, point, "exact.snapshot");
            // Setting temperature before the second push gives it a different input from the
            // first, so both entries are kept.
            point.SetValue("temperature", 2);
            // The cached path points to another folder. The expected errors of 2 show that the
            // file is found by its name in Folder.
            cache.Push(point, point, "/elsewhere/shifted.snapshot");

            // Returns the statistics JSON and also writes it to statistics.json in the given
            // folder.
            string json = project.RomProjectComputeAndWriteStatistics(cache, Folder);

            Assert.Equal(json, File.ReadAllText(Path.Combine(Folder, "statistics.json")));
            Assert.Contains("{\"snapshotFile\":\"exact.snapshot\",\"fields\":{\"disp\":{\"maxAbsoluteError\":0,\"rootMeanSquareError\":0},\"temp\":{\"maxAbsoluteError\":0,", json);
            // The overall disp maximum error of 2 comes from the shifted snapshot. The errors are
            // 0 over the exact values and 2 over the same number of shifted ones, so the RMS is
            // sqrt((0+4)/2)=sqrt(2).
            Assert.Contains("\"overall\":{\"disp\":{\"maxAbsoluteError\":2,\"rootMeanSquareError\":1.4142135623730951}", json);
        }
    }
}
