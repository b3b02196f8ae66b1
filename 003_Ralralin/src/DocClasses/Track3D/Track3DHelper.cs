/*
 * Tracks a 3D pass over the document's 3D data between a first and a last image index, going
 * forward or backward. Advance moves a signed counter by each step, resets the image at the
 * starting end through PrepareErase when the counter first equals step, and caches the last
 * image's data once the counter passes NbImages. FindImage returns a cached foundIm, or, after
 * calling CheckImage for every image, returns fallbackIm when foundIm is 0 and 0 otherwise.
 */
using System.Runtime.CompilerServices;

namespace Ralralin.DocClasses.Track3D
{
internal class Track3DHelper
{
  private Ralralin.DocClasses.CDocument doc;
  private Ralralin.DocClasses.DataAccess.CData3DAccess data3D;
  private Ralralin.DocClasses.DataAccess.Image3D firstCoor;
  private Ralralin.DocClasses.DataAccess.Image3D midCoor;
  private Ralralin.DocClasses.DataAccess.Image3D lastCoor;
  private bool forward;
  private bool validated;
  private int firstIndex;
  private int lastIndex;
  private int counter;
  private int foundIm;
  private int stepCount;
  private int fallbackIm;

  /// <summary>
  /// Unlike the 2D helper, no marker number is taken; foundIm starts at -1, and fromIndex must be a
  /// valid index into Data3D.
  /// </summary>
  [MethodImpl(MethodImplOptions.NoInlining)]
  public Track3DHelper(
    Ralralin.DocClasses.CDocument document,
    bool isForward,
    bool validate,
    int fromIndex,
    int toIndex) { doc = document; foundIm = -1; forward = isForward; validated = validate; firstIndex = fromIndex; lastIndex = toIndex; counter = 0; firstIndex = fromIndex; lastIndex = toIndex; data3D = document.Data3DPath; firstCoor = data3D.Data3D[firstIndex]; }
  /// <summary>
  /// Step 1 forward on 2 images: the counts are 1 (the start image is reset), then 2, then 3, which
  /// passes NbImages and fetches lastCoor.
  /// </summary>
  [MethodImpl(MethodImplOptions.NoInlining)]
  public void Advance(int step) { counter += (!forward ? -1 : 1) * step; if (counter < 1) return; if (counter == step) PrepareErase(firstIndex); if (counter <= data3D.NbImages) return; lastCoor = data3D.Data3D[lastIndex]; }
  [MethodImpl(MethodImplOptions.NoInlining)]
  private int FindImage(int im) { if (foundIm != -1) return foundIm; for (int index = 0; index < data3D.NbImages; ++index) CheckImage(im, index); if (foundIm > 0) return foundIm; if (foundIm == 0) return fallbackIm; return 0; }
  /// <summary>
  /// Fetches Data3D[index] for ResetCoor, whose direction choice then decides which image is
  /// erased.
  /// </summary>
  [MethodImpl(MethodImplOptions.NoInlining)]
  private void PrepareErase(int index) { ResetCoor(data3D.Data3D[index]); }
  [MethodImpl(MethodImplOptions.NoInlining)]
  private void ResetCoor(Ralralin.DocClasses.DataAccess.Image3D coor) { EraseCoor(forward ? firstIndex : lastIndex); }
  /// <summary>
  /// Element statuses use Element2D.DestStatus here too; Elements[0] must exist after Erase(1).
  /// </summary>
  [MethodImpl(MethodImplOptions.NoInlining)]
  private void EraseCoor(int index) { data3D.Data3D[index].Erase(1); data3D.Data3D[index].Elements[0].Status = validated ? Element2D.DestStatus.Validated : Element2D.DestStatus.UnValidated; }
  /// <summary>
  /// GetThresholds is called only for indexes other than firstIndex, and the result is true in
  /// every case.
  /// </summary>
  [MethodImpl(MethodImplOptions.NoInlining)]
  private bool CheckImage(int im, int index) { return firstIndex == index || !doc.GetThresholds(index, out float _, out float _) ? true : true; }
}
}
