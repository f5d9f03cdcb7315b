/*
 * Declares the managed entry points into the native Rom.Api library as static extern P/Invoke
 * methods, grouped by the kind of native object each one acts on: factory, archive, project, mesh,
 * snapshot, configurations, containers and exceptions. The native objects stay on the native side
 * and reach C# only as nint handles. Factory and configure calls take a RomUnion by ref so the
 * native side can fill its single pointer field with a handle. Later calls take such a handle as
 * their first argument, and child objects and containers come back as further handles through out
 * or ref parameters. Strings go in as managed strings marshaled to char pointers, and text mostly
 * comes back as raw nint pointers. No logic runs here, so the order of calls is whatever the
 * native library and the callers require.
 */
using System.Runtime.InteropServices;
using Melmedex.Rom.Interop.Common;
using Melmedex.Rom.Interop.Configuration;
using Melmedex.Rom.Interop.Project;

namespace Melmedex.Rom.Interop.Internal
{
  /// <summary>
  /// Because it is internal and static, only this assembly can reach these raw imports. The runtime
  /// binds each extern method on its first call rather than when the class loads. A missing library
  /// or a missing export therefore shows up as DllNotFoundException or EntryPointNotFoundException
  /// at that first call.
  /// </summary>
  internal static class Wrapper // ReSharper disable annotations, InconsistentNaming
  {
    /// <summary>
    /// Every DllImport in this class names this constant, and each one uses Cdecl, so the caller
    /// cleans up the stack as the C convention expects. No import sets EntryPoint, so each method
    /// name is the symbol looked up in the library. Renaming a method here changes which export is
    /// searched for.
    /// </summary>
    internal const string DLL_NAME = "Rom.Api.dll";
    /// <summary>
    /// The shared-object file name of the same library, as opposed to the Windows DLL name above.
    /// It matches the two file kinds that RomArchiveAddRomApiFiles takes as its windowsDllFile and
    /// linuxSoFile paths.
    /// </summary>
    internal const string SO_NAME = "libRom.Api.so";

    #region RomUnion

    /// <summary>
    /// Sequential layout with a single pointer-sized field makes this struct blittable and exactly
    /// as wide as a native pointer: 8 bytes in a 64-bit process and 4 in a 32-bit one. Passed by
    /// ref, it reaches native code as the address of one pointer slot that the native side can read
    /// and write. Adding a field would change the size and layout the native side sees.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct RomUnion
    {
      /// <summary>
      /// The handle slot the native call may fill. Read it after the call returns, and pass its
      /// value as the plain nint argument of later calls such as RomFactoryRelease.
      /// </summary>
      public nint ptr;
    }


    #endregion // RomUnion


    #region General API

    /// <summary>
    /// The three version parts come back directly as uint return values. This differs from most
    /// imports here, whose nint return sits beside out parameters.
    /// </summary>
    [DllImport(DLL_NAME, CallingConvention = CallingConvention.Cdecl)]
    public static extern uint RomCurrentApiVersionGetMajor();

    [DllImport(DLL_NAME, CallingConvention = CallingConvention.Cdecl)]
    public static extern uint RomCurrentApiVersionGetMinor();

    [DllImport(DLL_NAME, CallingConvention = CallingConvention.Cdecl)]
    public static extern uint RomCurrentApiVersionGetPatch();

    /// <summary>
    /// Metadata and the full version string come back as raw char pointers, not managed strings.
    /// They have to be read with a Marshal helper such as Marshal.PtrToStringAnsi before use as
    /// text.
    /// </summary>
    [DllImport(DLL_NAME, CallingConvention = CallingConvention.Cdecl)]
    public static extern nint RomCurrentApiVersionGetMetadata();

    [DllImport(DLL_NAME, CallingConvention = CallingConvention.Cdecl)]
    public static extern nint RomCurrentApiVersionString();

    #endregion // General API


    #region RomFactory

    /// <summary>
    /// Each RomFactoryCreate import takes a RomUnion by ref, which lets the native side write the
    /// created object's handle into its ptr field. The nint return value is separate from that
    /// handle, so read the handle from the union and not from the return.
    /// </summary>
    [DllImport(DLL_NAME, CallingConvention = CallingConvention.Cdecl)]
    public static extern nint RomFactoryCreateArchive(ref RomUnion archive);

    /// <summary>
    /// Same ref RomUnion shape as the other create calls, here for a goodness-of-fit evaluation
    /// configuration. Its paths are then read and set through the RomGofEvaluationCfg imports
    /// further down.
    /// </summary>
    [DllImport(DLL_NAME, CallingConvention = CallingConvention.Cdecl)]
    public static extern nint RomFactoryCreateGofEvaluationConfiguration(ref RomUnion gofEvaluationConfiguration);

    [DllImport(DLL_NAME, CallingConvention = CallingConvention.Cdecl)]
    public static extern nint RomFactoryCreateSetupCfg(ref RomUnion setupCfg);

    [DllImport(DLL_NAME, CallingConvention = CallingConvention.Cdecl)]
    public static extern nint RomFactoryCreateProject(ref RomUnion project);

    [DllImport(DLL_NAME, CallingConvention = CallingConvention.Cdecl)]
    public static extern nint RomFactoryCreateProjectBldConfiguration(ref RomUnion projectBldConfiguration);

    /// <summary>
    /// The only create call that also takes an input, a configuration file path. It sets no
    /// CharSet, but the DllImport default is CharSet.Ansi, so the path is marshaled exactly as in
    /// the imports that name Ansi.
    /// </summary>
    [DllImport(DLL_NAME, CallingConvention = CallingConvention.Cdecl)]
    public static extern nint RomFactoryCreateAndInitMeshData(ref RomUnion mesh, string configurationFilePath);

    [DllImport(DLL_NAME, CallingConvention = CallingConvention.Cdecl)]
    public static extern nint RomFactoryCreateMeshData(ref RomUnion mesh);

    [DllImport(DLL_NAME, CallingConvention = CallingConvention.Cdecl)]
    public static extern nint RomFactoryCreateMeshDataCfg(ref RomUnion meshDataCfg);

    [DllImport(DLL_NAME, CallingConvention = CallingConvention.Cdecl)]
    public static extern nint RomFactoryCreateProjectCfg(ref RomUnion projectCfg);

    [DllImport(DLL_NAME, CallingConvention = CallingConvention.Cdecl)]
    public static extern nint RomFactoryCreateSnapshot(ref RomUnion snapshot);

    /// <summary>
    /// Shares the ref RomUnion pattern with RomFactoryCreateSnapshot. It differs only in the native
    /// function reached, so choose between the two by that name.
    /// </summary>
    [DllImport(DLL_NAME, CallingConvention = CallingConvention.Cdecl)]
    public static extern nint RomFactoryCreateAndInitEvaluationSnapshot(ref RomUnion snapshot);

    [DllImport(DLL_NAME, CallingConvention = CallingConvention.Cdecl)]
    public static extern nint RomFactoryCreateSnapshotCfg(ref RomUnion snapshotCfg);

    [DllImport(DLL_NAME, CallingConvention = CallingConvention.Cdecl)]
    public static extern nint RomFactoryCreateSnapshotCache(ref RomUnion snapshotCache);

    [DllImport(DLL_NAME, CallingConvention = CallingConvention.Cdecl)]
    public static extern nint RomFactoryCreateUserPoint(ref RomUnion userPoint);

    /// <summary>
    /// Takes a plain nint rather than a RomUnion, so pass it the ptr value read out of a union that
    /// a create call filled.
    /// </summary>
    [DllImport(DLL_NAME, CallingConvention = CallingConvention.Cdecl)]
    public static extern nint RomFactoryRelease(nint obj);

    /// <summary>
    /// Takes a raw string pointer, the form in which the getters of this class return text. This is
    /// a separate import from RomFactoryRelease, which takes object handles.
    /// </summary>
    [DllImport(DLL_NAME, CallingConvention = CallingConvention.Cdecl)]
    public static extern nint RomFactoryReleaseString(nint str);

    /// <summary>
    /// The inspection result comes back through jsonInspection as a raw text pointer. It has to be
    /// converted with a Marshal helper to become a managed string.
    /// </summary>
    [DllImport(DLL_NAME, CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi)]
    public static extern nint RomFactoryInspectBinary(string binaryFilePath,
                                                      out nint jsonInspection);

    /// <summary>
    /// Returns two outputs: message as a raw text pointer and status as the FileValidationStatus
    /// enum. An enum is marshaled as its underlying integer type, so that type must keep the width
    /// the native side uses.
    /// </summary>
    [DllImport(DLL_NAME, CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi)]
    public static extern nint RomFactoryValidateBinary(string binaryFilePath,
                                                       out nint message,
                                                       out FileValidationStatus status);

    /// <summary>
    /// Same outputs as RomFactoryValidateBinary, but it takes two file paths, so the message and
    /// status describe the pair rather than one file.
    /// </summary>
    [DllImport(DLL_NAME, CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi)]
    public static extern nint RomFactoryCheckFileConsistency(string binaryFilePath1,
                                                             string binaryFilePath2,
                                                             out nint message,
                                                             out FileValidationStatus status);

    /// <summary>
    /// The hash is a signed 32-bit int, the same type that RomPersistableGetHash yields for an
    /// in-memory object.
    /// </summary>
    [DllImport(DLL_NAME, CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi)]
    public static extern nint RomFactoryGetFileHash(string romFilePath,
                                                    out int hash);

    /// <summary>
    /// Takes only a folder path and no object handle, so the call is not tied to any particular
    /// object created through the factory.
    /// </summary>
    [DllImport(DLL_NAME, CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi)]
    public static extern nint RomFactorySetTemporaryFolder(string temporaryFolder);

    #endregion  // RomFactory


    #region RomArchive

    /// <summary>
    /// destination and fileName use the default Ansi marshaling because no CharSet is set. The full
    /// path of the extracted file comes back through extractedPath as a raw text pointer.
    /// </summary>
    [DllImport(DLL_NAME, CallingConvention = CallingConvention.Cdecl)]
    public static extern nint RomArchiveEntryExtract(nint entry, string destination, string fileName, out nint extractedPath);

    /// <summary>
    /// Entry name and extension are returned directly as raw text pointers, with no out parameter.
    /// The entry handle comes from one of the RomArchiveGet imports below.
    /// </summary>
    [DllImport(DLL_NAME, CallingConvention = CallingConvention.Cdecl)]
    public static extern nint RomArchiveEntryGetFileName(nint entry);

    [DllImport(DLL_NAME, CallingConvention = CallingConvention.Cdecl)]
    public static extern nint RomArchiveEntryGetFileExtension(nint entry);

    /// <summary>
    /// Each Add call takes the archive handle first, then one or two file paths marshaled as Ansi
    /// strings. The archive handle is the ptr value filled by RomFactoryCreateArchive.
    /// </summary>
    [DllImport(DLL_NAME, CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi)]
    public static extern nint RomArchiveAddDefaultView(nint archive,
                                                       string filePath);

    [DllImport(DLL_NAME, CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi)]
    public static extern nint RomArchiveAddLicenseFile(nint archive,
                                                       string licenseFilePath);

    /// <summary>
    /// Adds the Windows DLL and the Linux shared object in one call. These are the two file kinds
    /// named by DLL_NAME and SO_NAME.
    /// </summary>
    [DllImport(DLL_NAME, CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi)]
    public static extern nint RomArchiveAddRomApiFiles(nint archive,
                                                       string windowsDllFile,
                                                       string linuxSoFile);

    /// <summary>
    /// Adds the project file and the mesh file together in one call rather than through separate
    /// imports.
    /// </summary>
    [DllImport(DLL_NAME, CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi)]
    public static extern nint RomArchiveAddRomFiles(nint archive,
                                                    string romProjectFile,
                                                    string romMeshFile);

    [DllImport(DLL_NAME, CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi)]
    public static extern nint RomArchiveAddSolverFile(nint archive,
                                                      string filePath);

    /// <summary>
    /// Close, Open and all the Get calls below take the same archive handle as their first
    /// argument.
    /// </summary>
    [DllImport(DLL_NAME, CallingConvention = CallingConvention.Cdecl)]
    public static extern nint RomArchiveClose(nint archive);

    /// <summary>
    /// Opens by file path into an archive handle that already exists; no new handle is returned.
    /// </summary>
    [DllImport(DLL_NAME, CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi)]
    public static extern nint RomArchiveOpen(nint archive,
                                             string filePath);

    /// <summary>
    /// Each entry comes back as a handle through an out parameter. Those handles are what the
    /// RomArchiveEntry imports above take.
    /// </summary>
    [DllImport(DLL_NAME, CallingConvention = CallingConvention.Cdecl)]
    public static extern nint RomArchiveGetDefaultView(nint archive,
                                                       out nint romArchiveEntry);

    [DllImport(DLL_NAME, CallingConvention = CallingConvention.Cdecl)]
    public static extern nint RomArchiveGetLicenseFile(nint archive,
                                                       out nint licenseEntry);

    [DllImport(DLL_NAME, CallingConvention = CallingConvention.Cdecl)]
    public static extern nint RomArchiveGetMeshFile(nint archive,
                                                    out nint meshEntry);

    [DllImport(DLL_NAME, CallingConvention = CallingConvention.Cdecl)]
    public static extern nint RomArchiveGetProjectFile(nint archive,
                                                       out nint projectEntry);

    /// <summary>
    /// Several solver file entries come back through a single handle, unlike the single-entry
    /// getters above.
    /// </summary>
    [DllImport(DLL_NAME, CallingConvention = CallingConvention.Cdecl)]
    public static extern nint RomArchiveGetSolverFiles(nint archive,
                                                       out nint solverFileEntries);

    #endregion // RomArchive


    #region RomObject

    /// <summary>
    /// Works on any two object handles. The result is an out bool using default P/Invoke bool
    /// marshaling: a 4-byte value in which any nonzero means true.
    /// </summary>
    [DllImport(DLL_NAME, CallingConvention = CallingConvention.Cdecl)]
    public static extern nint RomEquals(nint a,
                                        nint b,
                                        out bool equal);

    #endregion // RomObject


    #region RomPersistable

    /// <summary>
    /// The extension getters take no argument. Each returns a raw text pointer that has to be
    /// converted before use as a string.
    /// </summary>
    [DllImport(DLL_NAME, CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi)]
    public static extern nint RomGetArchiveFileExtension();

    [DllImport(DLL_NAME, CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi)]
    public static extern nint RomGetMeshFileExtension();

    [DllImport(DLL_NAME, CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi)]
    public static extern nint RomGetProjectFileExtension();

    [DllImport(DLL_NAME, CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi)]
    public static extern nint RomGetRomFileExtension();

    [DllImport(DLL_NAME, CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi)]
    public static extern nint RomGetSnapshotFileExtension();

    [DllImport(DLL_NAME, CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi)]
    public static extern nint RomGetConfigurationFileExtension();

    [DllImport(DLL_NAME, CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi)]
    public static extern nint RomGetSnapshotCacheFileExtension();

    /// <summary>
    /// Save and Resume take the same persistable handle and a file name. Resume returns no new
    /// handle, so it acts on an object that already exists.
    /// </summary>
    [DllImport(DLL_NAME, CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi)]
    public static extern nint RomPersistableSave(nint persistable, string filename);

    [DllImport(DLL_NAME, CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi)]
    public static extern nint RomPersistableResume(nint persistable, string filename);

    /// <summary>
    /// Yields a signed 32-bit hash of the object, the same type that RomFactoryGetFileHash returns
    /// for a file on disk.
    /// </summary>
    [DllImport(DLL_NAME, CallingConvention = CallingConvention.Cdecl)]
    public static extern nint RomPersistableGetHash(nint persistable,
                                                    out int hash);
    #endregion // RomPersistable

    #region RomSelectable

    /// <summary>
    /// Enable and Disable change state and yield nothing. IsEnabled and IsDisabled each report
    /// through their own out bool, so a caller can ask either way.
    /// </summary>
    [DllImport(DLL_NAME, CallingConvention = CallingConvention.Cdecl)]
    public static extern nint RomSelectableDisable(nint selectable);

    [DllImport(DLL_NAME, CallingConvention = CallingConvention.Cdecl)]
    public static extern nint RomSelectableEnable(nint selectable);

    [DllImport(DLL_NAME, CallingConvention = CallingConvention.Cdecl)]
    public static extern nint RomSelectableIsDisabled(nint selectable, out bool disabled);

    [DllImport(DLL_NAME, CallingConvention = CallingConvention.Cdecl)]
    public static extern nint RomSelectableIsEnabled(nint selectable, out bool enabled);

    #endregion // RomSelectable


    #region RomIdentifiable

    /// <summary>
    /// The setters take the id as an Ansi-marshaled string. The matching getters return it as a raw
    /// text pointer.
    /// </summary>
    [DllImport(DLL_NAME, CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi)]
    public static extern nint RomSetSolverId(nint identifiable, string id);

    [DllImport(DLL_NAME, CallingConvention = CallingConvention.Cdecl)]
    public static extern nint RomGetSolverId(nint identifiable);

    [DllImport(DLL_NAME, CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi)]
    public static extern nint RomSetWorkbenchId(nint identifiable, string id);

    [DllImport(DLL_NAME, CallingConvention = CallingConvention.Cdecl)]
    public static extern nint RomGetWorkbenchId(nint identifiable);

    /// <summary>
    /// Reads the id from a solver identifier handle and returns a raw text pointer, with no out
    /// parameter.
    /// </summary>
    [DllImport(DLL_NAME, CallingConvention = CallingConvention.Cdecl)]
    public static extern nint RomSolverIdentifierGetId(nint solverIdentifier);

    #endregion // RomIdentifiable


    #region RomStashable

    /// <summary>
    /// Reports through memoryFreed, with 4-byte bool marshaling, whether the stash released memory.
    /// </summary>
    [DllImport(DLL_NAME, CallingConvention = CallingConvention.Cdecl)]
    public static extern nint RomStashableStash(nint stashable, out bool memoryFreed);

    #endregion // RomStashable


    #region RomProject    

    /// <summary>
    /// The comparison result comes back as a signed int rather than the bool of RomEquals, so it
    /// can carry more than two outcomes.
    /// </summary>
    [DllImport(DLL_NAME, CallingConvention = CallingConvention.Cdecl)]
    public static extern nint RomProjectComparison(nint project1, nint project2, out int result);

    /// <summary>
    /// The project's configuration, field container and parametric space all come back as handles
    /// through out parameters, each to be read with the imports for that kind of object.
    /// </summary>
    [DllImport(DLL_NAME, CallingConvention = CallingConvention.Cdecl)]
    public static extern nint RomProjectGetConfiguration(nint project, out nint cfg);

    [DllImport(DLL_NAME, CallingConvention = CallingConvention.Cdecl)]
    public static extern nint RomProjectGetFields(nint project, out nint fieldContainer);

    [DllImport(DLL_NAME, CallingConvention = CallingConvention.Cdecl)]
    public static extern nint RomProjectGetMeshFile(nint project);

    [DllImport(DLL_NAME, CallingConvention = CallingConvention.Cdecl)]
    public static extern nint RomProjectGetParametricSpace(nint project, out nint paramSpace);

    /// <summary>
    /// Both of these look up by a support id string and return the matching object handle through
    /// an out parameter.
    /// </summary>
    [DllImport(DLL_NAME, CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi)]
    public static extern nint RomProjectGetSupportData(nint project, string supportId, out nint supportData);

    [DllImport(DLL_NAME, CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi)]
    public static extern nint RomProjectGetEvaluationData(nint project, string supportId, out nint evaluationData);

    [DllImport(DLL_NAME, CallingConvention = CallingConvention.Cdecl)]
    public static extern nint RomProjectGetProjectFilePath(nint project);

    [DllImport(DLL_NAME, CallingConvention = CallingConvention.Cdecl)]
    public static extern nint RomProjectGetUniqueSupportCfgs(nint project, out nint supportCfgContainer);

    /// <summary>
    /// Takes a point handle, such as one from RomParametricSpaceGetCurrentEvaluablePoint or a user
    /// point from the factory, together with a snapshot file path.
    /// </summary>
    [DllImport(DLL_NAME, CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi)]
    public static extern nint RomProjectEvaluateWholeProject(nint project, nint point, string snapshotPath);

    /// <summary>
    /// Adds a second path on top of the whole-project evaluation: a reference snapshot and a
    /// prediction-error snapshot path, along with the point.
    /// </summary>
    [DllImport(DLL_NAME, CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi)]
    public static extern nint RomProjectEvaluateWholeProjectPredictionError(nint project, nint point, string referenceSnapshotPath, string predictionErrorSnapshotPath);

    /// <summary>
    /// Combines a project, a snapshot cache handle and a snapshot path. The statistics come back
    /// through jsonStatistics as a raw text pointer.
    /// </summary>
    [DllImport(DLL_NAME, CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi)]
    public static extern nint RomProjectComputeAndWriteStatistics(nint project, nint snapshotCache, string snapshotPath, out nint jsonStatistics);

    #endregion // RomProject


    #region RomParameter

    [DllImport(DLL_NAME, CallingConvention = CallingConvention.Cdecl)]
    public static extern nint RomParameterGetConfiguration(nint param, out nint cfg);

    #endregion // RomParameter


    #region RomParametricSpace

    /// <summary>
    /// The configuration handle comes back through an out parameter, like the other
    /// GetConfiguration imports in this class.
    /// </summary>
    [DllImport(DLL_NAME, CallingConvention = CallingConvention.Cdecl)]
    public static extern nint RomParametricSpaceGetConfiguration(nint parametricSpace, out nint parametricSpaceCfg);

    /// <summary>
    /// The point comes back as a handle. It fits the point arguments of RomFieldEvaluate,
    /// RomFieldEvaluateMagnitude and the project evaluation imports.
    /// </summary>
    [DllImport(DLL_NAME, CallingConvention = CallingConvention.Cdecl)]
    public static extern nint RomParametricSpaceGetCurrentEvaluablePoint(nint paramSpace, out nint point);

    /// <summary>
    /// Returns bool directly instead of nint, with 4-byte bool marshaling. Read the out parameter
    /// together with that bool.
    /// </summary>
    [DllImport(DLL_NAME, CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi)]
    public static extern bool RomParametricSpaceTryGetParameter(nint parametricSpace, string parameterId, out nint parameter);

    #endregion // RomParametricSpace    


    #region RomEvaluationData

    /// <summary>
    /// Clear, Compute and GetScalarValue all take the same evaluationData handle. Compute and Get
    /// select scalars with ScalarProcessingFlag values, which are marshaled as the enum's
    /// underlying integer type.
    /// </summary>
    [DllImport(DLL_NAME, CallingConvention = CallingConvention.Cdecl)]
    public static extern nint RomEvaluationDataClearScalarValues(nint evaluationData);

    [DllImport(DLL_NAME, CallingConvention = CallingConvention.Cdecl)]
    public static extern nint RomEvaluationDataComputeScalarValues(nint evaluationData, ScalarProcessingFlag scalarFlags);

    [DllImport(DLL_NAME, CallingConvention = CallingConvention.Cdecl)]
    public static extern nint RomEvaluationDataGetConfiguration(nint evaluationData, out nint cfg);

    /// <summary>
    /// resultSize is a uint. It is the only size declared in this class for the table handed over
    /// by RomEvaluationDataSetResultTable.
    /// </summary>
    [DllImport(DLL_NAME, CallingConvention = CallingConvention.Cdecl)]
    public static extern nint RomEvaluationDataGetResultSize(nint evaluationData, out uint resultSize);

    /// <summary>
    /// arrayStart is the address of the first element, and no length travels with it. A managed
    /// array passed this way has to be pinned, with fixed or a pinned GCHandle, at least for the
    /// call, or the garbage collector may move it.
    /// </summary>
    [DllImport(DLL_NAME, CallingConvention = CallingConvention.Cdecl)]
    public static extern nint RomEvaluationDataSetResultTable(nint evaluationData, nint arrayStart);

    /// <summary>
    /// Reads a single scalar back as a double, chosen by one ScalarProcessingFlag value.
    /// </summary>
    [DllImport(DLL_NAME, CallingConvention = CallingConvention.Cdecl)]
    public static extern nint RomEvaluationDataGetScalarValue(nint evaluationData, ScalarProcessingFlag scalarValue, out double value);

    /// <summary>
    /// Returns the support id as a raw text pointer, the same id string that
    /// RomProjectGetEvaluationData takes.
    /// </summary>
    [DllImport(DLL_NAME, CallingConvention = CallingConvention.Cdecl)]
    public static extern nint RomEvaluationDataGetSupportId(nint evaluationData);

    #endregion // RomEvaluationData


    #region RomField

    [DllImport(DLL_NAME, CallingConvention = CallingConvention.Cdecl)]
    public static extern nint RomFieldGetConfiguration(nint field, out nint fieldCfg);

    /// <summary>
    /// Takes the field, an evaluable point and an evaluation data handle, and declares no out
    /// parameter. The RomEvaluationData imports above are the readers for that evaluationData
    /// handle.
    /// </summary>
    [DllImport(DLL_NAME, CallingConvention = CallingConvention.Cdecl)]
    public static extern nint RomFieldEvaluateMagnitude(nint field, nint evaluablePoint, nint evaluationData);

    /// <summary>
    /// Same as RomFieldEvaluateMagnitude plus a componentId string marshaled as Ansi, which picks
    /// one component of the field.
    /// </summary>
    [DllImport(DLL_NAME, CallingConvention = CallingConvention.Cdecl, CharSet= CharSet.Ansi)]
    public static extern nint RomFieldEvaluate(nint field, nint evaluablePoint, string componentId, nint evaluationData);    

    /// <summary>
    /// Returns bool directly, so no nint comes back from this call.
    /// </summary>
    [DllImport(DLL_NAME, CallingConvention = CallingConvention.Cdecl)]
    public static extern bool RomFieldTryClearMemory(nint field);

    #endregion // RomField   


    #region RomSnapshotComponentData

    /// <summary>
    /// Each of these takes a componentData handle obtained from RomSnapshotGetComponentData.
    /// </summary>
    [DllImport(DLL_NAME, CallingConvention = CallingConvention.Cdecl)]
    public static extern nint RomSnapshotComponentDataClearMemory(nint componentData);

    [DllImport(DLL_NAME, CallingConvention = CallingConvention.Cdecl)]
    public static extern nint RomSnapshotComponentDataGetComponentId(nint componentData);

    [DllImport(DLL_NAME, CallingConvention = CallingConvention.Cdecl)]
    public static extern nint RomSnapshotComponentDataGetSupportId(nint componentData);

    /// <summary>
    /// Expected and assigned entity counts are separate uint values. A caller can compare the two
    /// to see how many of the expected values have been added through
    /// RomSnapshotComponentDataAddValue.
    /// </summary>
    [DllImport(DLL_NAME, CallingConvention = CallingConvention.Cdecl)]
    public static extern nint RomSnapshotComponentDataGetExpectedEntityValueCount(nint componentData, out uint entityCountNumber);

    [DllImport(DLL_NAME, CallingConvention = CallingConvention.Cdecl)]
    public static extern nint RomSnapshotComponentDataGetAssignedEntityValueCount(nint componentData, out uint entityCountNumber);

    /// <summary>
    /// Reads by position and yields both the entity id stored there and its value.
    /// RomSnapshotComponentDataGetValueByEntityId instead looks the value up by entity id.
    /// </summary>
    [DllImport(DLL_NAME, CallingConvention = CallingConvention.Cdecl)]
    public static extern nint RomSnapshotComponentDataGetValue(nint componentData, uint index, out uint entityId, out double value);

    [DllImport(DLL_NAME, CallingConvention = CallingConvention.Cdecl)]
    public static extern nint RomSnapshotComponentDataGetValueByEntityId(nint componentData, uint entityId, out double value);

    /// <summary>
    /// Adds one value for one entity id. The id is a uint and the value a double, the same types
    /// the getters return.
    /// </summary>
    [DllImport(DLL_NAME, CallingConvention = CallingConvention.Cdecl)]
    public static extern nint RomSnapshotComponentDataAddValue(nint componentData, uint entityId, double value);

    #endregion // RomSnapshotComponentData


    #region RomSnapshot

    /// <summary>
    /// Takes a snapshot handle and a snapshot configuration handle, both of the kinds that the
    /// factory create calls produce.
    /// </summary>
    [DllImport(DLL_NAME, CallingConvention = CallingConvention.Cdecl)]
    public static extern nint RomSnapshotInitialize(nint snapshot, nint snapshotCfg);

    [DllImport(DLL_NAME, CallingConvention = CallingConvention.Cdecl)]
    public static extern nint RomSnapshotGetConfiguration(nint snapshot, out nint snapshotCfg);

    /// <summary>
    /// Reports through an int rather than a bool, unlike RomSnapshotIsFilled, so callers test it as
    /// a number.
    /// </summary>
    [DllImport(DLL_NAME, CallingConvention = CallingConvention.Cdecl)]
    public static extern nint RomSnapshotIsInitialized(nint snapshot, out int initialized);

    [DllImport(DLL_NAME, CallingConvention = CallingConvention.Cdecl)]
    public static extern nint RomSnapshotIsFilled(nint snapshot, out bool filled);

    /// <summary>
    /// Selects the component data by two Ansi strings, a component id and a support id, and returns
    /// its handle through an out parameter.
    /// </summary>
    [DllImport(DLL_NAME, CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi)]
    public static extern nint RomSnapshotGetComponentData(nint snapshot, string componentId, string supportId, out nint componentData);

    #endregion // RomSnapshot


    #region RomPoint

    [DllImport(DLL_NAME, CallingConvention = CallingConvention.Cdecl)]
    public static extern nint RomPointClear(nint point);

    /// <summary>
    /// Argument order is source first, then target.
    /// </summary>
    [DllImport(DLL_NAME, CallingConvention = CallingConvention.Cdecl)]
    public static extern nint RomPointCopyTo(nint from, nint to);

    [DllImport(DLL_NAME, CallingConvention = CallingConvention.Cdecl)]
    public static extern nint RomPointEquals(nint point, nint other, out bool equal);

    /// <summary>
    /// Returns the value through an out double beside the nint return. RomPointTryGetValue below
    /// returns bool directly instead.
    /// </summary>
    [DllImport(DLL_NAME, CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi)]
    public static extern nint RomPointGetValue(nint point, string parameterId, out double value);

    /// <summary>
    /// Lets a caller test for a parameter before calling RomPointGetValue. The answer comes through
    /// an out bool.
    /// </summary>
    [DllImport(DLL_NAME, CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi)]
    public static extern nint RomPointHasValue(nint point, string parameterId, out bool hasValue);

    [DllImport(DLL_NAME, CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi)]
    public static extern nint RomPointSetValue(nint point, string parameterId, double value);

    [DllImport(DLL_NAME, CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi)]
    public static extern bool RomPointTryGetValue(nint point, string parameterId, out double value);

    #endregion // RomPoint


    #region RomSnapshotCache

    /// <summary>
    /// Input and output points of a cache entry come back as handles through out parameters. The
    /// entry handle comes from RomSnapshotCachePull or from the entries container.
    /// </summary>
    [DllImport(DLL_NAME, CallingConvention = CallingConvention.Cdecl)]
    public static extern nint RomSnapshotCacheEntryGetInputPoint(nint entry, out nint inputPoint);

    [DllImport(DLL_NAME, CallingConvention = CallingConvention.Cdecl)]
    public static extern nint RomSnapshotCacheEntryGetOutputPoint(nint entry, out nint outputPoint);

    /// <summary>
    /// The method name is looked up in the library exactly as written, because no EntryPoint is
    /// set. The snapshot file comes back as a raw text pointer.
    /// </summary>
    [DllImport(DLL_NAME, CallingConvention = CallingConvention.Cdecl)]
    public static extern nint RomSnaspshotCacheEntryGetSnapshotFile(nint entry);

    [DllImport(DLL_NAME, CallingConvention = CallingConvention.Cdecl)]
    public static extern nint RomSnapshotCacheClear(nint cache);

    [DllImport(DLL_NAME, CallingConvention = CallingConvention.Cdecl)]
    public static extern nint RomSnapshotCacheGetEntries(nint cache, out nint cacheEntries);

    /// <summary>
    /// Looks up the cache by a point handle and returns the found entry through an out parameter.
    /// </summary>
    [DllImport(DLL_NAME, CallingConvention = CallingConvention.Cdecl)]
    public static extern nint RomSnapshotCachePull(nint cache, nint point, out nint entry);

    /// <summary>
    /// Takes input and output point handles plus a snapshot file path, and reports through pushed
    /// whether the entry went in. RomSnapshotCacheUpdate below has the same shape with updated.
    /// </summary>
    [DllImport(DLL_NAME, CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi)]
    public static extern nint RomSnapshotCachePush(nint cache, nint inputPoint, nint outputPoint, string snapshotFile, out bool pushed);

    [DllImport(DLL_NAME, CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi)]
    public static extern nint RomSnapshotCacheRemoveParameter(nint cache, string parameterId);

    /// <summary>
    /// Removes every entry tied to one snapshot file and reports how many were removed as a uint.
    /// </summary>
    [DllImport(DLL_NAME, CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi)]
    public static extern nint RomSnapshotCacheRemoveEntriesWithSnapshot(nint cache, string snapshotFile, out uint removedEntriesNumber);
             
    [DllImport(DLL_NAME, CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi)]
    public static extern nint RomSnapshotCacheUpdate(nint cache, nint inputPoint, nint outputPoint, string snapshotFile, out bool updated);

    #endregion // RomSnapshotCache


    #region RomMesh

    /// <summary>
    /// Initializes from a configuration handle. RomMeshDataInitializeFromFile below reads a mesh
    /// file path instead, marshaled with the default Ansi CharSet.
    /// </summary>
    [DllImport(DLL_NAME, CallingConvention = CallingConvention.Cdecl)]
    public static extern nint RomMeshDataInitialize(nint meshData, nint meshDataCfg);

    [DllImport(DLL_NAME, CallingConvention = CallingConvention.Cdecl)]
    public static extern nint RomMeshDataInitializeFromFile(nint meshData, string romMeshFilePath);

    [DllImport(DLL_NAME, CallingConvention = CallingConvention.Cdecl)]
    public static extern nint RomMeshDataGetConfiguration(nint meshData, out nint meshDataCfg);

    /// <summary>
    /// The mutable sub-data getters take a RomUnion by ref, the same way the factory create calls
    /// do. Other getters here use out nint, and either way the result is a handle.
    /// </summary>
    [DllImport(DLL_NAME, CallingConvention = CallingConvention.Cdecl)]
    public static extern nint RomMeshDataGetMutableElementData(nint meshData, ref RomUnion elemData);

    [DllImport(DLL_NAME, CallingConvention = CallingConvention.Cdecl)]
    public static extern nint RomMeshDataGetMutableEdgeData(nint meshData, ref RomUnion edgeData);

    [DllImport(DLL_NAME, CallingConvention = CallingConvention.Cdecl)]
    public static extern nint RomMeshDataGetMutableFaceData(nint meshData, ref RomUnion faceData);

    [DllImport(DLL_NAME, CallingConvention = CallingConvention.Cdecl)]
    public static extern nint RomMeshDataGetMutableNodeData(nint meshData, ref RomUnion nodeData);

    [DllImport(DLL_NAME, CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi)]
    public static extern nint RomMeshDataGetSupportData(nint meshData, string supportId, out nint supportData);

    [DllImport(DLL_NAME, CallingConvention = CallingConvention.Cdecl)]
    public static extern nint RomMeshDataGetRegionDatas(nint meshData, out nint regionDatas);

    [DllImport(DLL_NAME, CallingConvention = CallingConvention.Cdecl)]
    public static extern nint RomMeshDataGetSupportDatas(nint meshData, out nint supportDatas);

    /// <summary>
    /// Builds the exterior mesh. RomMeshDataHasExteriorMesh reports whether one exists, and
    /// RomMeshDataGetMutableExteriorMesh hands out its handle through a RomUnion.
    /// </summary>
    [DllImport(DLL_NAME, CallingConvention = CallingConvention.Cdecl)]
    public static extern nint RomMeshDataBuildExteriorMesh(nint meshData);

    [DllImport(DLL_NAME, CallingConvention = CallingConvention.Cdecl)]
    public static extern nint RomMeshDataGetMutableExteriorMesh(nint meshData, ref RomUnion exteriorMesh);

    [DllImport(DLL_NAME, CallingConvention = CallingConvention.Cdecl)]
    public static extern nint RomMeshDataHasExteriorMesh(nint meshData, out bool hasExteriorMesh);

    /// <summary>
    /// Yields a MeshState enum value, marshaled as its underlying integer type, through an out
    /// parameter.
    /// </summary>
    [DllImport(DLL_NAME, CallingConvention = CallingConvention.Cdecl)]
    public static extern nint RomMeshDataCfgGetMeshState(nint meshData, out MeshState state);

    #endregion // RomMesh


    #region RomNodeData

    [DllImport(DLL_NAME, CallingConvention = CallingConvention.Cdecl)]
    public static extern nint RomNodeDataGetConfiguration(nint nodeData, out nint nodeDataCfg);

    /// <summary>
    /// Like every SetIds and table setter below, this takes only the address of the first element,
    /// and no length. The only sizes declared in this class for these tables are the counts and
    /// table sizes of the matching Cfg imports, such as RomNodeDataCfgGetCount. Keep a managed
    /// source array pinned during the call.
    /// </summary>
    [DllImport(DLL_NAME, CallingConvention = CallingConvention.Cdecl)]
    public static extern nint RomNodeDataSetIds(nint nodeData, nint arrayStart);

    /// <summary>
    /// Coordinates go in as one flat table behind a single pointer.
    /// RomNodeDataCfgGetCoordinateTableSize is the size declared for it.
    /// </summary>
    [DllImport(DLL_NAME, CallingConvention = CallingConvention.Cdecl)]
    public static extern nint RomNodeDataSetCoordinateTable(nint nodeData, nint arrayStart);

    #endregion // RomNodeData


    #region RomEdgeData

    [DllImport(DLL_NAME, CallingConvention = CallingConvention.Cdecl)]
    public static extern nint RomEdgeDataGetConfiguration(nint edgeData, out nint edgeDataCfg);

    /// <summary>
    /// Edge ids and the edge connectivity table go in by bare pointer. RomEdgeDataCfgGetCount and
    /// RomEdgeDataCfgGetConnectivityTableSize are their declared sizes.
    /// </summary>
    [DllImport(DLL_NAME, CallingConvention = CallingConvention.Cdecl)]
    public static extern nint RomEdgeDataSetIds(nint edgeData, nint arrayStart);

    [DllImport(DLL_NAME, CallingConvention = CallingConvention.Cdecl)]
    public static extern nint RomEdgeDataSetConnectivityTable(nint edgeData, nint arrayStart);

    #endregion // RomEdgeData


    #region RomFaceData

    [DllImport(DLL_NAME, CallingConvention = CallingConvention.Cdecl)]
    public static extern nint RomFaceDataGetConfiguration(nint faceData, out nint faceDataCfg);

    [DllImport(DLL_NAME, CallingConvention = CallingConvention.Cdecl)]
    public static extern nint RomFaceDataSetIds(nint faceData, nint arrayStart);

    [DllImport(DLL_NAME, CallingConvention = CallingConvention.Cdecl)]
    public static extern nint RomFaceDataSetConnectivityTable(nint faceData, nint arrayStart);

    /// <summary>
    /// A third face table beside the ids and connectivity.
    /// RomFaceDataCfgGetConnectFaceToElementTableSize is the only size declared in this class for
    /// it.
    /// </summary>
    [DllImport(DLL_NAME, CallingConvention = CallingConvention.Cdecl)]
    public static extern nint RomFaceDataSetConnectivityToElement(nint faceData, nint arrayStart);

    #endregion // RomFaceData


    #region RomElementData

    [DllImport(DLL_NAME, CallingConvention = CallingConvention.Cdecl)]
    public static extern nint RomElementDataGetConfiguration(nint elemData, out nint elemDataCfg);

    /// <summary>
    /// Element data splits into standard and user element data, each reached as a handle through a
    /// RomUnion by ref.
    /// </summary>
    [DllImport(DLL_NAME, CallingConvention = CallingConvention.Cdecl)]
    public static extern nint RomElementDataGetMutableStdElementData(nint elemData, ref RomUnion stdElemData);

    [DllImport(DLL_NAME, CallingConvention = CallingConvention.Cdecl)]
    public static extern nint RomElementDataGetMutableUserElementData(nint elemData, ref RomUnion userElemData);

    #endregion // RomElementData


    #region RomStdElementData

    [DllImport(DLL_NAME, CallingConvention = CallingConvention.Cdecl)]
    public static extern nint RomStdElementDataGetConfiguration(nint stdElementData, out nint stdElementDataCfg);

    [DllImport(DLL_NAME, CallingConvention = CallingConvention.Cdecl)]
    public static extern nint RomStdElementDataSetIds(nint stdElementData, nint arrayStart);

    /// <summary>
    /// Element types go in as a bare pointer like ids and connectivity, one table per kind of data,
    /// each with its own SetIds-style import.
    /// </summary>
    [DllImport(DLL_NAME, CallingConvention = CallingConvention.Cdecl)]
    public static extern nint RomStdElementDataSetTypes(nint stdElementData, nint arrayStart);

    [DllImport(DLL_NAME, CallingConvention = CallingConvention.Cdecl)]
    public static extern nint RomStdElementDataSetConnectivityTable(nint stdElementData, nint arrayStart);

    #endregion  // RomStdElementData


    #region RomUserElementData

    [DllImport(DLL_NAME, CallingConvention = CallingConvention.Cdecl)]
    public static extern nint RomUserElementDataGetConfiguration(nint userElementData, out nint userElementDataCfg);

    /// <summary>
    /// User element data splits further into polyhedron and polygon data, each reached through a
    /// RomUnion by ref.
    /// </summary>
    [DllImport(DLL_NAME, CallingConvention = CallingConvention.Cdecl)]
    public static extern nint RomUserElementDataGetMutablePolyhedronData(nint userElemData, ref RomUnion polyhedronData);

    [DllImport(DLL_NAME, CallingConvention = CallingConvention.Cdecl)]
    public static extern nint RomUserElementDataGetMutablePolygonData(nint userElemData, ref RomUnion polygonData);

    #endregion // RomUserElementData


    #region RomPolyhedronData

    [DllImport(DLL_NAME, CallingConvention = CallingConvention.Cdecl)]
    public static extern nint RomPolyhedronDataGetConfiguration(nint polyhedronData, out nint polyhedronDataCfg);

    /// <summary>
    /// Polyhedron ids and connectivity go in by bare pointer. RomPolyhedronDataCfgGetCount and
    /// RomPolyhedronDataCfgGetConnectivityTableSize are their declared sizes.
    /// </summary>
    [DllImport(DLL_NAME, CallingConvention = CallingConvention.Cdecl)]
    public static extern nint RomPolyhedronDataSetIds(nint polyhedronData, nint arrayStart);

    [DllImport(DLL_NAME, CallingConvention = CallingConvention.Cdecl)]
    public static extern nint RomPolyhedronDataSetConnectivityTable(nint polyhedronData, nint arrayStart);

    #endregion // RomPolyhedronData

    #region RomPolygonData

    [DllImport(DLL_NAME, CallingConvention = CallingConvention.Cdecl)]
    public static extern nint RomPolygonDataGetConfiguration(nint polygonData, out nint polygonDataCfg);

    /// <summary>
    /// Polygon ids and connectivity go in by bare pointer. RomPolygonDataCfgGetCount and
    /// RomPolygonDataCfgGetConnectivityTableSize are their declared sizes.
    /// </summary>
    [DllImport(DLL_NAME, CallingConvention = CallingConvention.Cdecl)]
    public static extern nint RomPolygonDataSetIds(nint polygonData, nint arrayStart);

    [DllImport(DLL_NAME, CallingConvention = CallingConvention.Cdecl)]
    public static extern nint RomPolygonDataSetConnectivityTable(nint polygonData, nint arrayStart);

    #endregion // RomPolygonData


    #region RomSupportData

    /// <summary>
    /// Returns the entity array as a raw pointer through an out parameter, with no length.
    /// RomSupportCfgGetEntityCount is the count declared for supports.
    /// </summary>
    [DllImport(DLL_NAME, CallingConvention = CallingConvention.Cdecl)]
    public static extern nint RomSupportDataGetEntities(nint supportData, out nint arrayStart);

    /// <summary>
    /// Sets the entities from a bare pointer. Any managed source array has to stay pinned for the
    /// call.
    /// </summary>
    [DllImport(DLL_NAME, CallingConvention = CallingConvention.Cdecl)]
    public static extern nint RomSupportDataSetEntities(nint supportData, nint arrayStart);

    [DllImport(DLL_NAME, CallingConvention = CallingConvention.Cdecl)]
    public static extern nint RomSupportDataGetConfiguration(nint supportData, out nint supportCfg);

    #endregion // RomSupportData


    #region RomRegionData

    /// <summary>
    /// Region data offers the same node, edge, face, element and exterior mesh getters as mesh
    /// data, with the same RomUnion by-ref pattern.
    /// </summary>
    [DllImport(DLL_NAME, CallingConvention = CallingConvention.Cdecl)]
    public static extern nint RomRegionDataGetMutableNodeData(nint regionData, ref RomUnion nodeData);

    [DllImport(DLL_NAME, CallingConvention = CallingConvention.Cdecl)]
    public static extern nint RomRegionDataGetMutableEdgeData(nint regionData, ref RomUnion edgeData);

    [DllImport(DLL_NAME, CallingConvention = CallingConvention.Cdecl)]
    public static extern nint RomRegionDataGetMutableFaceData(nint regionData, ref RomUnion faceData);

    [DllImport(DLL_NAME, CallingConvention = CallingConvention.Cdecl)]
    public static extern nint RomRegionDataGetMutableElementData(nint regionData, ref RomUnion elemData);

    [DllImport(DLL_NAME, CallingConvention = CallingConvention.Cdecl)]
    public static extern nint RomRegionDataGetMutableExteriorMesh(nint regionData, ref RomUnion exteriorMesh);

    [DllImport(DLL_NAME, CallingConvention = CallingConvention.Cdecl)]
    public static extern nint RomRegionDataHasExteriorMesh(nint regionData, out bool hasExteriorMesh);

    /// <summary>
    /// Returns the region's solver id as a raw text pointer, with no out parameter.
    /// </summary>
    [DllImport(DLL_NAME, CallingConvention = CallingConvention.Cdecl)]
    public static extern nint RomRegionDataGetSolverId(nint regionData);

    #endregion // RomRegionData


    #region RomConfiguration

    /// <summary>
    /// Takes any configuration handle and declares no out parameter, so the nint return is its only
    /// result.
    /// </summary>
    [DllImport(DLL_NAME, CallingConvention = CallingConvention.Cdecl)]
    public static extern nint RomConfigurationCheck(nint configuration);

    #endregion // RomConfiguration


    #region RomComponentCfg

    [DllImport(DLL_NAME, CallingConvention = CallingConvention.Cdecl)]
    public static extern nint RomComponentCfgGetCaption(nint component);

    /// <summary>
    /// Caption setters across this class take an Ansi-marshaled string, and the matching getters
    /// return raw text pointers.
    /// </summary>
    [DllImport(DLL_NAME, CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi)]
    public static extern nint RomComponentCfgSetCaption(nint component, string caption);

    #endregion // RomComponentCfg


    #region RomElementDataCfg

    /// <summary>
    /// For standard element data, count and connectivity table size are each set and read
    /// separately as uint. The same four-call pattern repeats for polygon, polyhedron, face and
    /// edge configurations.
    /// </summary>
    [DllImport(DLL_NAME, CallingConvention = CallingConvention.Cdecl)]
    public static extern nint RomStdElementDataCfgGetConnectivityTableSize(nint elementDataCfg, out uint size);
    
    [DllImport(DLL_NAME, CallingConvention = CallingConvention.Cdecl)]
    public static extern nint RomStdElementDataCfgGetCount(nint elementDataCfg, out uint count);
    
    [DllImport(DLL_NAME, CallingConvention = CallingConvention.Cdecl)]
    public static extern nint RomStdElementDataCfgSetConnectivityTableSize(nint elementDataCfg, uint size);

    [DllImport(DLL_NAME, CallingConvention = CallingConvention.Cdecl)]
    public static extern nint RomStdElementDataCfgSetCount(nint elementDataCfg, uint count);

    [DllImport(DLL_NAME, CallingConvention = CallingConvention.Cdecl)]
    public static extern nint RomPolygonDataCfgGetConnectivityTableSize(nint polygonDataCfg, out uint size);

    [DllImport(DLL_NAME, CallingConvention = CallingConvention.Cdecl)]
    public static extern nint RomPolygonDataCfgGetCount(nint polygonDataCfg, out uint count);

    [DllImport(DLL_NAME, CallingConvention = CallingConvention.Cdecl)]
    public static extern nint RomPolygonDataCfgSetConnectivityTableSize(nint polygonDataCfg, uint size);

    [DllImport(DLL_NAME, CallingConvention = CallingConvention.Cdecl)]
    public static extern nint RomPolygonDataCfgSetCount(nint polygonDataCfg, uint count);

    [DllImport(DLL_NAME, CallingConvention = CallingConvention.Cdecl)]
    public static extern nint RomPolyhedronDataCfgGetConnectivityTableSize(nint polyhedronDataCfg, out uint size);

    [DllImport(DLL_NAME, CallingConvention = CallingConvention.Cdecl)]
    public static extern nint RomPolyhedronDataCfgGetCount(nint polyhedronDataCfg, out uint count);

    [DllImport(DLL_NAME, CallingConvention = CallingConvention.Cdecl)]
    public static extern nint RomPolyhedronDataCfgSetConnectivityTableSize(nint polyhedronDataCfg, uint size);

    [DllImport(DLL_NAME, CallingConvention = CallingConvention.Cdecl)]
    public static extern nint RomPolyhedronDataCfgSetCount(nint polyhedronDataCfg, uint count);

    /// <summary>
    /// Configure calls on a configuration take a RomUnion by ref, so the native side can read and
    /// write the handle of the polyhedron or polygon configuration in its ptr field.
    /// </summary>
    [DllImport(DLL_NAME, CallingConvention = CallingConvention.Cdecl)]
    public static extern nint RomUserElementDataCfgConfigurePolyhedronData(nint userElementDataCfg, ref RomUnion polyhedronCfg);

    [DllImport(DLL_NAME, CallingConvention = CallingConvention.Cdecl)]
    public static extern nint RomUserElementDataCfgConfigurePolygonData(nint userElementDataCfg, ref RomUnion polygonCfg);

    /// <summary>
    /// The TryGet imports return bool directly with 4-byte marshaling. The handle they return
    /// through the out parameter is read together with that bool.
    /// </summary>
    [DllImport(DLL_NAME, CallingConvention = CallingConvention.Cdecl)]
    public static extern bool RomUserElementDataCfgTryGetPolyhedronDataCfg(nint userElementDataCfg, out nint polyhedronDataCfg);

    [DllImport(DLL_NAME, CallingConvention = CallingConvention.Cdecl)]
    public static extern bool RomUserElementDataCfgTryGetPolygonDataCfg(nint userElementDataCfg, out nint polygonDataCfg);

    /// <summary>
    /// Chooses standard or user element data for an element configuration through a RomUnion by
    /// ref. The TryGet imports below report which of the two is present.
    /// </summary>
    [DllImport(DLL_NAME, CallingConvention = CallingConvention.Cdecl)]
    public static extern nint RomElementDataCfgConfigureStdElementData(nint elementDataCfg, ref RomUnion stdElemCfg);

    [DllImport(DLL_NAME, CallingConvention = CallingConvention.Cdecl)]
    public static extern nint RomElementDataCfgConfigureUserElementData(nint elementDataCfg, ref RomUnion userElemCfg);

    [DllImport(DLL_NAME, CallingConvention = CallingConvention.Cdecl)]
    public static extern bool RomElementDataCfgTryGetStdElementDataCfg(nint elementDataCfg, out nint stdElemCfg);

    [DllImport(DLL_NAME, CallingConvention = CallingConvention.Cdecl)]
    public static extern bool RomElementDataCfgTryGetUserElementDataCfg(nint elementDataCfg, out nint userElemCfg);

    #endregion // RomElementDataCfg


    #region RomFaceDataCfg

    /// <summary>
    /// Count and connectivity table size of face data, set and read separately as uint. The
    /// face-to-element table size below is only read.
    /// </summary>
    [DllImport(DLL_NAME, CallingConvention = CallingConvention.Cdecl)]
    public static extern nint RomFaceDataCfgGetConnectivityTableSize(nint faceDataCfg, out uint size);

    [DllImport(DLL_NAME, CallingConvention = CallingConvention.Cdecl)]
    public static extern nint RomFaceDataCfgGetCount(nint faceDataCfg, out uint count);

    [DllImport(DLL_NAME, CallingConvention = CallingConvention.Cdecl)]
    public static extern nint RomFaceDataCfgGetConnectFaceToElementTableSize(nint faceDataCfg, out uint size);

    [DllImport(DLL_NAME, CallingConvention = CallingConvention.Cdecl)]
    public static extern nint RomFaceDataCfgSetConnectivityTableSize(nint faceDataCfg, uint size);

    [DllImport(DLL_NAME, CallingConvention = CallingConvention.Cdecl)]
    public static extern nint RomFaceDataCfgSetCount(nint faceDataCfg, uint count);

    #endregion // RomFaceDataCfg


    #region RomEdgeDataCfg

    /// <summary>
    /// Count and connectivity table size of edge data, as uint getters and setters.
    /// </summary>
    [DllImport(DLL_NAME, CallingConvention = CallingConvention.Cdecl)]
    public static extern nint RomEdgeDataCfgGetConnectivityTableSize(nint edgeDataCfg, out uint size);

    [DllImport(DLL_NAME, CallingConvention = CallingConvention.Cdecl)]
    public static extern nint RomEdgeDataCfgGetCount(nint edgeDataCfg, out uint count);

    [DllImport(DLL_NAME, CallingConvention = CallingConvention.Cdecl)]
    public static extern nint RomEdgeDataCfgSetConnectivityTableSize(nint edgeDataCfg, uint size);

    [DllImport(DLL_NAME, CallingConvention = CallingConvention.Cdecl)]
    public static extern nint RomEdgeDataCfgSetCount(nint edgeDataCfg, uint count);

    #endregion // RomEdgeDataCfg


    #region RomFieldCfg

    /// <summary>
    /// Components are added as configuration handles inside a RomUnion, while supports are added by
    /// an Ansi id string.
    /// </summary>
    [DllImport(DLL_NAME, CallingConvention = CallingConvention.Cdecl)]
    public static extern nint RomFieldCfgAddComponent(nint fieldCfg, ref RomUnion componentCfg);

    [DllImport(DLL_NAME, CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi)]
    public static extern nint RomFieldCfgAddSupport(nint fieldCfg, string supportId);

    [DllImport(DLL_NAME, CallingConvention = CallingConvention.Cdecl)]
    public static extern nint RomFieldCfgGetCaption(nint fieldCfg);

    [DllImport(DLL_NAME, CallingConvention = CallingConvention.Cdecl)]
    public static extern nint RomFieldCfgGetComponentCfgs(nint fieldCfg, out nint componentCfgs);

    /// <summary>
    /// The entities type is a SupportEntityType enum in both the get and the set call, marshaled as
    /// the enum's underlying integer type.
    /// </summary>
    [DllImport(DLL_NAME, CallingConvention = CallingConvention.Cdecl)]
    public static extern nint RomFieldCfgGetEntitiesType(nint fieldCfg, out SupportEntityType entitiesType);

    [DllImport(DLL_NAME, CallingConvention = CallingConvention.Cdecl)]
    public static extern nint RomFieldCfgGetQuantity(nint fieldCfg);

    /// <summary>
    /// Support ids come back as one handle rather than as text, unlike the single-string getters
    /// around it.
    /// </summary>
    [DllImport(DLL_NAME, CallingConvention = CallingConvention.Cdecl)]
    public static extern nint RomFieldCfgGetSupportCfgIds(nint fieldCfg, out nint supportIds);

    [DllImport(DLL_NAME, CallingConvention = CallingConvention.Cdecl)]
    public static extern nint RomFieldCfgGetUnit(nint fieldCfg);

    [DllImport(DLL_NAME, CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi)]
    public static extern nint RomFieldCfgSetCaption(nint fieldCfg, string caption);

    [DllImport(DLL_NAME, CallingConvention = CallingConvention.Cdecl)]
    public static extern nint RomFieldCfgSetEntitiesType(nint fieldCfg, SupportEntityType entitiesType);

    [DllImport(DLL_NAME, CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi)]
    public static extern nint RomFieldCfgSetQuantity(nint fieldCfg, string quantity);

    [DllImport(DLL_NAME, CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi)]
    public static extern nint RomFieldCfgSetUnit(nint fieldCfg, string unit);

    #endregion // RomFieldCfg


    #region RomGofEvaluationCfg

    /// <summary>
    /// Three path pairs: project file, snapshot cache file and gof file. Each has a getter that
    /// returns a raw text pointer and a setter that takes an Ansi string.
    /// </summary>
    [DllImport(DLL_NAME, CallingConvention = CallingConvention.Cdecl)]
    public static extern nint RomGofEvaluationCfgGetProjectFilePath(nint gofEvaluationCfg);
    [DllImport(DLL_NAME, CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi)]
    public static extern nint RomGofEvaluationCfgSetProjectFilePath(nint gofEvaluationCfg, string projectFile);
    [DllImport(DLL_NAME, CallingConvention = CallingConvention.Cdecl)]
    public static extern nint RomGofEvaluationCfgGetSnapshotCacheFilePath(nint gofEvaluationCfg);
    [DllImport(DLL_NAME, CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi)]
    public static extern nint RomGofEvaluationCfgSetSnapshotCacheFilePath(nint gofEvaluationCfg, string snapshotCacheFile);
    [DllImport(DLL_NAME, CallingConvention = CallingConvention.Cdecl)]
    public static extern nint RomGofEvaluationCfgGetGofFilePath(nint gofEvaluationCfg);
    [DllImport(DLL_NAME, CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi)]
    public static extern nint RomGofEvaluationCfgSetGofFilePath(nint gofEvaluationCfg, string gofFile);

    #endregion // GofEvaluationCfg

    #region RomNodeDataCfg

    [DllImport(DLL_NAME, CallingConvention = CallingConvention.Cdecl)]
    public static extern nint RomNodeDataCfgGetCount(nint nodeDataCfg, out uint count);

    /// <summary>
    /// Dimension is a signed int, while count and coordinate table size are uint. The coordinate
    /// table size has a getter and no setter among these imports.
    /// </summary>
    [DllImport(DLL_NAME, CallingConvention = CallingConvention.Cdecl)]
    public static extern nint RomNodeDataCfgGetDimension(nint nodeDataCfg, out int dimension);

    [DllImport(DLL_NAME, CallingConvention = CallingConvention.Cdecl)]
    public static extern nint RomNodeDataCfgGetCoordinateTableSize(nint nodeDataCfg, out uint size);

    [DllImport(DLL_NAME, CallingConvention = CallingConvention.Cdecl)]
    public static extern nint RomNodeDataCfgSetCount(nint nodeDataCfg, uint count);

    [DllImport(DLL_NAME, CallingConvention = CallingConvention.Cdecl)]
    public static extern nint RomNodeDataCfgSetDimension(nint nodeDataCfg, int dimension);

    #endregion // RomNodeDataCfg


    #region RomSupportCfg

    /// <summary>
    /// Entity count is a uint and entities type is the SupportEntityType enum, each with a getter
    /// and a setter.
    /// </summary>
    [DllImport(DLL_NAME, CallingConvention = CallingConvention.Cdecl)]
    public static extern nint RomSupportCfgGetEntityCount(nint support, out uint count);

    [DllImport(DLL_NAME, CallingConvention = CallingConvention.Cdecl)]
    public static extern nint RomSupportCfgGetEntitiesType(nint support, out SupportEntityType type);

    [DllImport(DLL_NAME, CallingConvention = CallingConvention.Cdecl)]
    public static extern nint RomSupportCfgSetEntityCount(nint support, uint count);

    [DllImport(DLL_NAME, CallingConvention = CallingConvention.Cdecl)]
    public static extern nint RomSupportCfgSetEntitiesType(nint support, SupportEntityType type);

    #endregion // RomSupportCfg


    #region RomRegionCfg

    /// <summary>
    /// Supports are added to a region configuration through a RomUnion by ref. They are read back
    /// as one handle through RomRegionCfgGetSupportCfgs.
    /// </summary>
    [DllImport(DLL_NAME, CallingConvention = CallingConvention.Cdecl)]
    public static extern nint RomRegionCfgAddSupport(nint regionCfg, ref RomUnion supportCfg);

    [DllImport(DLL_NAME, CallingConvention = CallingConvention.Cdecl)]
    public static extern nint RomRegionCfgGetCaption(nint regionCfg);

    [DllImport(DLL_NAME, CallingConvention = CallingConvention.Cdecl)]
    public static extern nint RomRegionCfgGetSupportCfgs(nint regionCfg, out nint supportCfgs);

    [DllImport(DLL_NAME, CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi)]
    public static extern nint RomRegionCfgSetCaption(nint regionCfg, string caption);

    #endregion  // RomRegionCfg


    #region RomMeshDataCfg

    /// <summary>
    /// Adds a region, or configures element, node, face or edge data, each through a RomUnion by
    /// ref. The Get imports below then read the configurations back as plain handles through out
    /// parameters.
    /// </summary>
    [DllImport(DLL_NAME, CallingConvention = CallingConvention.Cdecl)]
    public static extern nint RomMeshDataCfgAddRegion(nint meshDataCfg, ref RomUnion regionCfg);

    [DllImport(DLL_NAME, CallingConvention = CallingConvention.Cdecl)]
    public static extern nint RomMeshDataCfgConfigureElementData(nint meshDataCfg, ref RomUnion elemCfg);

    [DllImport(DLL_NAME, CallingConvention = CallingConvention.Cdecl)]
    public static extern nint RomMeshDataCfgConfigureNodeData(nint meshDataCfg, ref RomUnion nodeCfg);

    [DllImport(DLL_NAME, CallingConvention = CallingConvention.Cdecl)]
    public static extern nint RomMeshDataCfgConfigureFaceData(nint meshDataCfg, ref RomUnion faceCfg);

    [DllImport(DLL_NAME, CallingConvention = CallingConvention.Cdecl)]
    public static extern nint RomMeshDataCfgConfigureEdgeData(nint meshDataCfg, ref RomUnion edgeCfg);

    [DllImport(DLL_NAME, CallingConvention = CallingConvention.Cdecl)]
    public static extern nint RomMeshDataCfgGetNodeDataCfg(nint meshDataCfg, out nint nodeCfg);

    [DllImport(DLL_NAME, CallingConvention = CallingConvention.Cdecl)]
    public static extern nint RomMeshDataCfgGetElementDataCfg(nint meshDataCfg, out nint elemCfg);

    [DllImport(DLL_NAME, CallingConvention = CallingConvention.Cdecl)]
    public static extern nint RomMeshDataCfgGetEdgeDataCfg(nint meshDataCfg, out nint edgeCfg);

    [DllImport(DLL_NAME, CallingConvention = CallingConvention.Cdecl)]
    public static extern nint RomMeshDataCfgGetFaceDataCfg(nint meshDataCfg, out nint faceCfg);

    [DllImport(DLL_NAME, CallingConvention = CallingConvention.Cdecl)]
    public static extern nint RomMeshDataCfgGetRegionCfgs(nint meshDataCfg, out nint regionCfgs);

    [DllImport(DLL_NAME, CallingConvention = CallingConvention.Cdecl)]
    public static extern nint RomMeshDataCfgGetSupportCfgs(nint meshDataCfg, out nint supportCfgs);

    /// <summary>
    /// Looks up one support configuration by an Ansi solverId string, unlike
    /// RomMeshDataCfgGetSupportCfgs, which returns all of them as one handle.
    /// </summary>
    [DllImport(DLL_NAME, CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi)]
    public static extern nint RomMeshDataCfgGetSupportCfg(nint meshDataCfg, string solverId, out nint supportCfg);

    /// <summary>
    /// The mesh unit is read as a raw text pointer and set from an Ansi string.
    /// </summary>
    [DllImport(DLL_NAME, CallingConvention = CallingConvention.Cdecl)]
    public static extern nint RomMeshDataCfgGetUnit(nint meshDataCfg);

    [DllImport(DLL_NAME, CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi)]
    public static extern nint RomMeshDataCfgSetUnit(nint meshDataCfg, string unit);

    #endregion // RomMeshDataCfg


    #region RomParameterCfg

    [DllImport(DLL_NAME, CallingConvention = CallingConvention.Cdecl)]
    public static extern nint RomParameterCfgGetCaption(nint parameterCfg);

    /// <summary>
    /// Two defaults can be read, the default value and a default evaluable value, both as doubles.
    /// Only the default value has a setter here.
    /// </summary>
    [DllImport(DLL_NAME, CallingConvention = CallingConvention.Cdecl)]
    public static extern nint RomParameterCfgGetDefaultEvaluableValue(nint parameterCfg, out double defaultEvaluableValue);

    [DllImport(DLL_NAME, CallingConvention = CallingConvention.Cdecl)]
    public static extern nint RomParameterCfgGetDefaultValue(nint parameterCfg, out double defaultValue);

    [DllImport(DLL_NAME, CallingConvention = CallingConvention.Cdecl)]
    public static extern nint RomParameterCfgGetQuantity(nint parameterCfg);

    /// <summary>
    /// Minimum and maximum come back as doubles through out parameters and are set as plain doubles
    /// below.
    /// </summary>
    [DllImport(DLL_NAME, CallingConvention = CallingConvention.Cdecl)]
    public static extern nint RomParameterCfgGetMaxValue(nint parameterCfg, out double maxValue);

    [DllImport(DLL_NAME, CallingConvention = CallingConvention.Cdecl)]
    public static extern nint RomParameterCfgGetMinValue(nint parameterCfg, out double minValue);

    [DllImport(DLL_NAME, CallingConvention = CallingConvention.Cdecl)]
    public static extern nint RomParameterCfgGetUnit(nint parameterCfg);

    [DllImport(DLL_NAME, CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi)]
    public static extern nint RomParameterCfgSetCaption(nint parameterCfg, string caption);

    [DllImport(DLL_NAME, CallingConvention = CallingConvention.Cdecl)]
    public static extern nint RomParameterCfgSetDefaultValue(nint parameterCfg, double value);

    [DllImport(DLL_NAME, CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi)]
    public static extern nint RomParameterCfgSetQuantity(nint parameterCfg, string quantity);

    [DllImport(DLL_NAME, CallingConvention = CallingConvention.Cdecl)]
    public static extern nint RomParameterCfgSetMaxValue(nint parameterCfg, double maxValue);

    [DllImport(DLL_NAME, CallingConvention = CallingConvention.Cdecl)]
    public static extern nint RomParameterCfgSetMinValue(nint parameterCfg, double minValue);

    [DllImport(DLL_NAME, CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi)]
    public static extern nint RomParameterCfgSetUnit(nint parameterCfg, string unit);

    /// <summary>
    /// Checks one double against the parameter configuration and reports the result through an out
    /// bool with 4-byte marshaling.
    /// </summary>
    [DllImport(DLL_NAME, CallingConvention = CallingConvention.Cdecl)]
    public static extern nint RomParameterCfgValueBelongsToParameterDomain(nint parameterCfg, double value, out bool belongsToParameterDomain);

    #endregion // RomParameterCfg


    #region RomBldCfg

    /// <summary>
    /// The design-of-experiments configuration is attached through a RomUnion by ref and read back
    /// as a plain handle through RomBldCfgGetDoe.
    /// </summary>
    [DllImport(DLL_NAME, CallingConvention = CallingConvention.Cdecl)]
    public static extern nint RomBldCfgConfigureDoe(nint romBldCfg, ref RomUnion doe);

    /// <summary>
    /// Accuracy control, ROM association and ROM type are enums in both their get and set calls.
    /// Each is marshaled as its underlying integer type.
    /// </summary>
    [DllImport(DLL_NAME, CallingConvention = CallingConvention.Cdecl)]
    public static extern nint RomBldCfgGetAccuracyControl(nint romBldCfg, out RomAccuracyControlType accuracyControlType);

    [DllImport(DLL_NAME, CallingConvention = CallingConvention.Cdecl)]
    public static extern nint RomBldCfgGetDoe(nint romBldCfg, out nint doe);

    /// <summary>
    /// Maximum relative error is a double and mode count a uint, each with a getter and a setter.
    /// </summary>
    [DllImport(DLL_NAME, CallingConvention = CallingConvention.Cdecl)]
    public static extern nint RomBldCfgGetMaxRelativeError(nint romBldCfg, out double error);

    [DllImport(DLL_NAME, CallingConvention = CallingConvention.Cdecl)]
    public static extern nint RomBldCfgGetModeCount(nint romBldCfg, out uint modeCount);

    /// <summary>
    /// The snapshot directory is read as a raw text pointer and set from an Ansi string.
    /// </summary>
    [DllImport(DLL_NAME, CallingConvention = CallingConvention.Cdecl)]
    public static extern nint RomBldCfgGetSnapshotDirectory(nint romBldCfg);

    [DllImport(DLL_NAME, CallingConvention = CallingConvention.Cdecl)]
    public static extern nint RomBldCfgGetRomAssociation(nint romBldCfg, out RomAssociationType associationType);

    [DllImport(DLL_NAME, CallingConvention = CallingConvention.Cdecl)]
    public static extern nint RomBldCfgGetType(nint romBldCfg, out RomType romType);

    [DllImport(DLL_NAME, CallingConvention = CallingConvention.Cdecl)]
    public static extern nint RomBldCfgSetAccuracyControl(nint romBldCfg, RomAccuracyControlType accuracyControlType);

    [DllImport(DLL_NAME, CallingConvention = CallingConvention.Cdecl)]
    public static extern nint RomBldCfgSetMaxRelativeError(nint romBldCfg, double maxRelativeError);

    [DllImport(DLL_NAME, CallingConvention = CallingConvention.Cdecl)]
    public static extern nint RomBldCfgSetModeCount(nint romBldCfg, uint modeCount);

    [DllImport(DLL_NAME, CallingConvention = CallingConvention.Cdecl)]
    public static extern nint RomBldCfgSetRomAssociation(nint romBldCfg, RomAssociationType associationType);

    [DllImport(DLL_NAME, CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi)]
    public static extern nint RomBldCfgSetSnapshotDirectory(nint romBldCfg, string pathToSnapshotFiles);

    [DllImport(DLL_NAME, CallingConvention = CallingConvention.Cdecl)]
    public static extern nint RomBldCfgSetType(nint romBldCfg, RomType type);

    #endregion // RomBldCfg


    #region RomSetupCfg

    /// <summary>
    /// Adds a field configuration through a RomUnion by ref. RomSetupCfgGetOrAddField below works
    /// by field id instead.
    /// </summary>
    [DllImport(DLL_NAME, CallingConvention = CallingConvention.Cdecl)]
    public static extern nint RomSetupCfgAddField(nint setupCfg, ref RomUnion fieldCfg);

    /// <summary>
    /// Takes a field id string and a RomUnion slot for the field configuration handle.
    /// fieldCfgIsNew reports through an out bool whether the field was newly added or already
    /// there.
    /// </summary>
    [DllImport(DLL_NAME, CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi)]
    public static extern nint RomSetupCfgGetOrAddField(nint setupCfg, string fieldId, ref RomUnion fieldCfg, out bool fieldCfgIsNew);

    [DllImport(DLL_NAME, CallingConvention = CallingConvention.Cdecl)]
    public static extern nint RomSetupCfgConfigureMeshData(nint setupCfg, ref RomUnion meshDataCfg);

    [DllImport(DLL_NAME, CallingConvention = CallingConvention.Cdecl)]
    public static extern nint RomSetupCfgGetFields(nint setupCfg, out nint fieldCfgs);

    [DllImport(DLL_NAME, CallingConvention = CallingConvention.Cdecl)]
    public static extern nint RomSetupCfgGetMeshData(nint setupCfg, out nint meshDataCfg);

    /// <summary>
    /// These two write the snapshot configuration and the mesh configuration to the given file
    /// paths. Both are Ansi-marshaled strings.
    /// </summary>
    [DllImport(DLL_NAME, CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi)]
    public static extern nint RomSetupCfgSaveSnapshotConfiguration(nint setupCfg, string filePath);

    [DllImport(DLL_NAME, CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi)]
    public static extern nint RomSetupCfgSaveMeshConfiguration(nint setupCfg, string filePath);
    #endregion  // RomSetupCfg


    #region RomProjectCfg

    /// <summary>
    /// Parameters are added through a RomUnion by ref. Fields are enabled or disabled by an Ansi
    /// field id string.
    /// </summary>
    [DllImport(DLL_NAME, CallingConvention = CallingConvention.Cdecl)]
    public static extern nint RomProjectCfgAddParameter(nint projectCfg, ref RomUnion parameterCfg);

    [DllImport(DLL_NAME, CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi)]
    public static extern nint RomProjectCfgDisableField(nint projectCfg, string fieldId);

    [DllImport(DLL_NAME, CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi)]
    public static extern nint RomProjectCfgEnableField(nint projectCfg, string fieldId);

    [DllImport(DLL_NAME, CallingConvention = CallingConvention.Cdecl)]
    public static extern nint RomProjectCfgGetCaption(nint projectCfg);

    [DllImport(DLL_NAME, CallingConvention = CallingConvention.Cdecl)]
    public static extern nint RomProjectCfgGetFields(nint projectCfg, out nint fieldCfgs);

    [DllImport(DLL_NAME, CallingConvention = CallingConvention.Cdecl)]
    public static extern nint RomProjectCfgGetMeshData(nint projectCfg, out nint meshDataCfg);

    [DllImport(DLL_NAME, CallingConvention = CallingConvention.Cdecl)]
    public static extern nint RomProjectCfgGetMeshFileName(nint projectCfg);

    [DllImport(DLL_NAME, CallingConvention = CallingConvention.Cdecl)]
    public static extern nint RomProjectCfgGetParametricSpaceCfg(nint projectCfg, out nint parametricSpaceCfg);

    [DllImport(DLL_NAME, CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi)]
    public static extern nint RomProjectCfgSetCaption(nint projectCfg, string caption);

    /// <summary>
    /// Both take a handle named setupCfg as their source, so field and mesh data configurations are
    /// passed as one setup object rather than one by one.
    /// </summary>
    [DllImport(DLL_NAME, CallingConvention = CallingConvention.Cdecl)]
    public static extern nint RomProjectCfgSetFieldCfgs(nint projectCfg, nint setupCfg);

    [DllImport(DLL_NAME, CallingConvention = CallingConvention.Cdecl)]
    public static extern nint RomProjectCfgSetMeshDataCfg(nint projectCfg, nint setupCfg);

    /// <summary>
    /// The mesh file name is set from an Ansi string and read back as a raw text pointer through
    /// RomProjectCfgGetMeshFileName.
    /// </summary>
    [DllImport(DLL_NAME, CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi)]
    public static extern nint RomProjectCfgSetMeshFileName(nint projectCfg, string fileName);

    #endregion // RomProjectCfg


    #region RomProjectBldCfg

    /// <summary>
    /// Declared with out rather than ref, unlike the other RomUnion parameters. Whatever ptr held
    /// before the call is not treated as input, so read the field only after the call.
    /// </summary>
    [DllImport(DLL_NAME, CallingConvention = CallingConvention.Cdecl)]
    public static extern nint RomProjectBldCfgConfigureRomBld(nint projectBldCfg, out RomUnion romBldCfg);

    /// <summary>
    /// The project and ROM build configurations of a project build configuration come back as plain
    /// handles through out parameters. The project configuration is set back with a plain handle.
    /// </summary>
    [DllImport(DLL_NAME, CallingConvention = CallingConvention.Cdecl)]
    public static extern nint RomProjectBldCfgGetProjectCfg(nint projectBldCfg, out nint projectCfg);

    /// <summary>
    /// The project file path is read as a raw text pointer and set from an Ansi string.
    /// </summary>
    [DllImport(DLL_NAME, CallingConvention = CallingConvention.Cdecl)]
    public static extern nint RomProjectBldCfgGetProjectFilePath(nint projectBldCfg);

    [DllImport(DLL_NAME, CallingConvention = CallingConvention.Cdecl)]
    public static extern nint RomProjectBldCfgGetRomBldCfg(nint projectBldCfg, out nint romBldCfg);

    [DllImport(DLL_NAME, CallingConvention = CallingConvention.Cdecl)]
    public static extern nint RomProjectBldCfgSetProjectCfg(nint projectBldCfg, nint projectCfg);

    [DllImport(DLL_NAME, CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi)]
    public static extern nint RomProjectBldCfgSetProjectFilePath(nint projectBldCfg, string projectFile);

    #endregion // RomProjectBldCfg


    #region RomSnapshotCfg

    /// <summary>
    /// Supports and components are added through a RomUnion by ref.
    /// RomSnapshotCfgAddComponentToSupport then takes both as plain handles.
    /// </summary>
    [DllImport(DLL_NAME, CallingConvention = CallingConvention.Cdecl)]
    public static extern nint RomSnapshotCfgAddSupport(nint snapshotCfg, ref RomUnion support);

    [DllImport(DLL_NAME, CallingConvention = CallingConvention.Cdecl)]
    public static extern nint RomSnapshotCfgAddComponent(nint snapshotCfg, ref RomUnion component);

    [DllImport(DLL_NAME, CallingConvention = CallingConvention.Cdecl)]
    public static extern nint RomSnapshotCfgAddComponentToSupport(nint snapshotCfg, nint componentCfg, nint supportCfg);

    [DllImport(DLL_NAME, CallingConvention = CallingConvention.Cdecl)]
    public static extern nint RomSnapshotCfgGetComponentCfgs(nint snapshotCfg, out nint components);

    /// <summary>
    /// Reads only the components of one support configuration, where RomSnapshotCfgGetComponentCfgs
    /// returns them all.
    /// </summary>
    [DllImport(DLL_NAME, CallingConvention = CallingConvention.Cdecl)]
    public static extern nint RomSnapshotCfgGetComponentsOfSupport(nint snapshotCfg, nint supportCfg, out nint components);

    [DllImport(DLL_NAME, CallingConvention = CallingConvention.Cdecl)]
    public static extern nint RomSnapshotCfgGetSupportCfgs(nint snapshotCfg, out nint supports);

    #endregion // RomSnapshotCfg


    #region RomContainer

    /// <summary>
    /// The index comes back as a signed int, while GetCount and GetObject use uint. Converting
    /// between them needs an explicit cast, and a negative int has no uint counterpart.
    /// </summary>
    [DllImport(DLL_NAME, CallingConvention = CallingConvention.Cdecl)]
    public static extern nint RomContainerIndexOf(nint container, 
                                                  nint containable,
                                                  out int index);

    /// <summary>
    /// Any container handle returned through an out nint elsewhere in this class is read here:
    /// GetCount for the size, then GetObject once per index.
    /// </summary>
    [DllImport(DLL_NAME, CallingConvention = CallingConvention.Cdecl)]
    public static extern nint RomContainerGetCount(nint container, out uint count);

    /// <summary>
    /// Returns the element at a uint index as a plain handle through an out parameter.
    /// </summary>
    [DllImport(DLL_NAME, CallingConvention = CallingConvention.Cdecl)]
    public static extern nint RomContainerGetObject(nint container, uint index, out nint obj);
    
    #endregion  // RomContainer

    
    #region RomException

    /// <summary>
    /// The only import in this class that returns void. It takes an exception handle and gives
    /// nothing back.
    /// </summary>
    [DllImport(DLL_NAME, CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi)]
    public static extern void RomReleaseException(nint exception);

    /// <summary>
    /// Returns the description of an exception handle as a raw text pointer. Convert it before
    /// passing the same handle to RomReleaseException.
    /// </summary>
    [DllImport(DLL_NAME, CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi)]
    public static extern nint RomGetExceptionDescription(nint exception);

    #endregion // RomException
  } // ReSharper restore annotations, InconsistentNaming
}
