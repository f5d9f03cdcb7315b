/*
 * Each member is its own bit, so flags combine; min plus max gives 1 | 2 = 3.
 */
using System;

namespace Melmedex.Rom.Interop.Project
{
  [Flags]
  public enum ScalarProcessingFlag
  {
    RomScalarMin = 1 << 0,
    RomScalarMax = 1 << 1,
    RomScalarAverage = 1 << 2,
  }
}
