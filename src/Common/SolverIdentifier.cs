namespace Melmedex.Rom.Interop.Common
{
using System;
using Internal;

///<summary> Solver Identifier Object.</summary>
public sealed class SolverIdentifier : RomObject
{
    /// <summary>
    /// The String conversion reads Id on every use and dereferences its argument, so converting a
    /// null SolverIdentifier throws NullReferenceException.
    /// </summary>
    private SolverIdentifier( IntPtr ptr ) : base( ptr ) { }

    /// <summary> String representing an Identifier given by the solver. Comparisons can be done against it.</summary>
    public String Id { get { return RetToString( DoNoThrowCall<IntPtr>( Wrapper.RomSolverIdentifierGetId ), false ); } }

    /// <summary>Wrapper to String (may be implicitly cast). Nice because the Identifier check doesn't break.</summary>
    /// <param name="identifier">Object to be cast as String</param>
    /// <returns>String with the same value as the identifier.</returns>
    public static implicit operator String( SolverIdentifier identifier ) { return identifier.Id; }
}
}
