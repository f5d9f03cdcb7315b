using System;
using System.Collections.Generic;
using System.Linq;
using Melmedex.Rom.Interop.Common;
using Melmedex.Rom.Interop.Configuration;
using Melmedex.Rom.Interop.Internal;
using Melmedex.Rom.Interop.Interfaces.Mesh;
using Melmedex.Rom.Interop.Interfaces.Project;
using Melmedex.Rom.Interop.Snapshot;
using ISupport = Melmedex.Rom.Interop.Interfaces.Mesh.ISupport;

namespace Melmedex.Rom.Interop.Project
{
  /// <summary>
  /// Holds the project information you will need to send queries to the shell.
  /// </summary>
  public sealed class Project : Persistable, IProject
  {
    private bool _disposed;
    private readonly bool _mustCallRelease;

    /// <summary>
    /// One EvaluationData is kept per support id, so repeated calls return the same object and
    /// Dispose disposes each of them once.
    /// </summary>
    private readonly Dictionary<string, EvaluationData> _evaluationDatas =
      new Dictionary<string, EvaluationData>();

    /// <summary>
    /// The native support data is cached per id, but callers receive a new Support wrapper on each
    /// call.
    /// </summary>
    private readonly Dictionary<string, Mesh.RomObjects.SupportData> _supportDatas =
      new Dictionary<string, Mesh.RomObjects.SupportData>();

    /// <summary>
    /// Creates a new project.
    /// </summary>
    public Project() : base(Build())
    {
      // Created here through the factory and therefore released in Dispose. The private
      // constructor wraps a pointer it does not own.
      _mustCallRelease = true;
    }

    /// <summary>
    /// ctor for Factory.
    /// </summary>
    private Project(IntPtr ptr) : base(ptr)
    {
      _mustCallRelease = false;
    }

    /// <inheritdoc/>
    public bool Equals(Project other)
    {
      // Equality is decided by the native comparison, and any nonzero result counts as equal.
      return DoCallRet<IntPtr, int>(Wrapper.RomProjectComparison, other.Ptr) != 0;
    }

    /// <summary>
    /// The project configuration containing information about fields and output files.
    /// This object is read-only once created.
    /// </summary>
    public ProjectCfg Configuration
    {
      get { return GetAsMember<ProjectCfg>(Wrapper.RomProjectGetConfiguration); }
    }

    /// <summary>
    /// The project's fields container object that contains all the project's fields.
    /// </summary>
    public Common.Container<Field> Fields
    {
      get
      {
        IntPtr fieldContainerPtr = DoCallRet<IntPtr>(Wrapper.RomProjectGetFields);
        return GetObjectWrapper<Common.Container<Field>>(fieldContainerPtr);
      }
    }

    /// <summary>
    /// Returns the mesh file path.
    /// </summary>
    public string MeshFilePath
    {
      get
      {
        IntPtr strPtr = DoNoThrowCall<IntPtr>(Wrapper.RomProjectGetMeshFile);
        return RetToString(strPtr, false);
      }
    }

    /// <summary>
    /// Returns the parametric space model object.
    /// </summary>
    public ParametricSpace ParametricSpace
    {
      get { return GetAsMember<ParametricSpace>(Wrapper.RomProjectGetParametricSpace); }
    }

    /// <summary>
    /// Returns the evaluation data object for the input support.
    /// </summary>
    public EvaluationData GetEvaluationData(string supportId)
    {
      // A null supportId throws from the dictionary lookup.
      if (_evaluationDatas.TryGetValue(supportId, out EvaluationData evaluationData))
      {
        return evaluationData;
      }
      evaluationData = GetAsMember<string, EvaluationData>(
        Wrapper.RomProjectGetEvaluationData, supportId);
      _evaluationDatas[supportId] = evaluationData;
      return evaluationData;
    }

    /// <summary>
    /// Returns the mesh support data for the input support ID.
    /// </summary>
    public ISupport GetSupportData(string supportId)
    {
      if (_supportDatas.TryGetValue(supportId, out Mesh.RomObjects.SupportData romSupportData))
      {
        // A new wrapper on each call, over the cached data.
        return new Mesh.Support(romSupportData);
      }
      romSupportData = GetAsMember<string, Mesh.RomObjects.SupportData>(
        Wrapper.RomProjectGetSupportData, supportId);
      _supportDatas[supportId] = romSupportData;
      return new Mesh.Support(romSupportData);
    }

    /// <summary>
    /// Returns the project file path.
    /// </summary>
    public string ProjectFilePath
    {
      get
      {
        IntPtr strPtr = DoNoThrowCall<IntPtr>(Wrapper.RomProjectGetProjectFilePath);
        return RetToString(strPtr, false);
      }
    }

    /// <summary>
    /// Returns the unique support configuration objects from all fields.
    /// </summary>
    public Common.Container<SupportCfg> UniqueSupportCfgs
    {
      get
      {
        return GetAsMember<Common.Container<SupportCfg>>(Wrapper.RomProjectGetUniqueSupportCfgs);
      }
    }

    /// <summary>
    /// Returns the IDs of the supports in the project.
    /// </summary>
    public IReadOnlyList<string> SupportIds =>
      UniqueSupportCfgs.Select(cfg => cfg.SolverId).ToList();

    #region IProject

    IReadOnlyList<IField> IProject.Fields => Fields;

    IParametricSpace IProject.ParametricSpace => ParametricSpace;

    IEvaluationData IProject.GetEvaluationData(string supportId) => GetEvaluationData(supportId);

    #endregion

    public void EvaluateWholeProject(EvaluablePoint point, string snapshotFile)
    {
      DoCall(Wrapper.RomProjectEvaluateWholeProject, point.Ptr, snapshotFile);
    }

    public void EvaluateWholeProjectPredictionError(
      EvaluablePoint point, string referenceSnapshotPath, string predictionErrorSnapshotPath)
    {
      DoCall(Wrapper.RomProjectEvaluateWholeProjectPredictionError,
        point.Ptr, referenceSnapshotPath, predictionErrorSnapshotPath);
    }

    public string RomProjectComputeAndWriteStatistics(
      SnapshotCache snapshotCache, string snapshotDirectory)
    {
      // Starts at zero so the finally block has a defined value even if the native call throws.
      IntPtr ptr = IntPtr.Zero;
      try
      {
        ptr = DoCallRet<IntPtr, string, IntPtr>(
          Wrapper.RomProjectComputeAndWriteStatistics, snapshotCache.Ptr, snapshotDirectory);
        // Converted to a managed string before the finally block releases the native one.
        return RetToString(ptr, false);
      }
      finally
      {
        Wrapper.RomFactoryReleaseString(ptr);
      }
    }

    private void Dispose(bool disposing)
    {
      if (_disposed)
      {
        return;
      }

      if (disposing)
      {
        // To Managed Objects
        if (_evaluationDatas != null)
        {
          // Every cached EvaluationData is disposed, including those still held by callers.
          foreach (KeyValuePair<string, EvaluationData> entry in _evaluationDatas)
          {
            entry.Value.Dispose();
          }
        }

        foreach (Mesh.RomObjects.SupportData supportData in _supportDatas.Values)
        {
          supportData.Dispose();
        }
      }

      // To Unmanaged Objects
      if (_mustCallRelease)
      {
        // The native release runs from both Dispose and the finalizer, after the cached members
        // are disposed.
        DoCall(Wrapper.RomFactoryRelease);
      }

      //To Managed Objects
      RemoveFromCache();

      _disposed = true;
    }

    public void Dispose()
    {
      Dispose(true);
      GC.SuppressFinalize(this);
    }

    ~Project()
    {
      Dispose(false);
    }

    private static IntPtr Build()
    {
      return RomObject.BuildWithFactory(Wrapper.RomFactoryCreateProject);
    }
  }

  /// <summary>
  /// Creation methods for the Project class.
  /// </summary>
  public static class ProjectFactory
  {
    /// <summary>
    /// Creates a new project.
    /// </summary>
    public static IProject CreateNewProject()
    {
      return new Project();
    }

    /// <summary>
    /// Loads a previously saved project.
    /// </summary>
    /// <param name="projectFilePath">RomProject to load.</param>
    /// <returns>Project object.</returns>
    public static IProject LoadProject(string projectFilePath)
    {
      var project = new Project();
      try
      {
        project.Resume(projectFilePath);
      }
      catch
      {
        // A failed Resume would otherwise leave the new native project unreleased. throw; rethrows
        // the original exception with its stack trace.
        project.Dispose();
        throw;
      }
      return project;
    }
  }
}
