/*
 * Helps a 2D tracking pass over the document's 2D coordinates between a first and a last image
 * index, going forward or backward. Advance moves a signed counter by each step. When the counter
 * first equals step, it calls Erase(1) on the image at the starting end and sets its first
 * element's status from the validate flag. Once the counter passes the image count, it caches the
 * last image's coordinates. FindImage looks for an image within the document's image sequence
 * through ScanSequence and StepTo, and caches the answer in foundIm.
 */
using System.Runtime.CompilerServices;

namespace Ralralin.DocClasses.Track2D
{
internal class Track2DHelper
{
  private Ralralin.DocClasses.CDocument doc;
  private Ralralin.DocClasses.DataAccess.CData2DAccess data2D;
  private Ralralin.DocClasses.DataAccess.Image2D firstCoor;
  private Ralralin.DocClasses.DataAccess.Image2D lastCoor;
  private bool forward;
  private bool validated;
  private int firstIndex;
  private int lastIndex;
  private int counter;
  private int foundIm;
  private int stepCount;
  private int excludedIndex;
  private int stepPos;

  /// <summary>
  /// foundIm starts at -1, which FindImage treats as not yet found; fromIndex must be a valid index
  /// into Coors2D, since its coordinates are fetched at once.
  /// </summary>
  [MethodImpl(MethodImplOptions.NoInlining)]
  public Track2DHelper(
    Ralralin.DocClasses.CDocument document,
    int number,
    bool isForward,
    bool validate,
    int fromIndex,
    int toIndex) { doc = document; foundIm = -1; forward = isForward; validated = validate; firstIndex = fromIndex; lastIndex = toIndex; counter = 0; firstIndex = fromIndex; lastIndex = toIndex; data2D = document.Data2DPath; firstCoor = data2D.Coors2D[firstIndex]; }
  /// <summary>
  /// Going backward, the counter goes negative and the method returns at once. Forward with step 2
  /// on 3 images: the first call gives 2, equal to step, so the start image is reset; the second
  /// gives 4, above 3, so lastCoor is fetched.
  /// </summary>
  [MethodImpl(MethodImplOptions.NoInlining)]
  public void Advance(int step) { counter += (!forward ? -1 : 1) * step; if (counter < 1) return; if (counter == step) ResetCoor(firstCoor); if (counter <= data2D.nbImages) return; lastCoor = data2D.Coors2D[lastIndex]; }
  /// <summary>
  /// A cached foundIm is returned without searching; when ScanSequence finds nothing, firstIndex is
  /// the result.
  /// </summary>
  [MethodImpl(MethodImplOptions.NoInlining)]
  private int FindImage(int im) { if (foundIm != -1) return foundIm; for (int index = 0; index < data2D.nbImages; ++index) CheckImage(im, index); ScanSequence(im); if (foundIm >= 0) return foundIm; return firstIndex; }
  /// <summary>
  /// stepPos is zeroed before each StepTo, so FromIm and ToIm are each tested; when both qualify,
  /// foundIm ends up holding ToIm.
  /// </summary>
  [MethodImpl(MethodImplOptions.NoInlining)]
  private void ScanSequence(int steps) { if (doc.ImageSeq == null || doc.ImageSeq.ExcludedIm == firstIndex) return; excludedIndex = FindImage(doc.ImageSeq.ExcludedIm); stepCount = steps; stepPos = 0; StepTo(doc.ImageSeq.FromIm); stepPos = 0; StepTo(doc.ImageSeq.ToIm); }
  /// <summary>
  /// Which image is reset depends only on direction: firstIndex going forward, lastIndex going
  /// backward.
  /// </summary>
  [MethodImpl(MethodImplOptions.NoInlining)]
  private void ResetCoor(Ralralin.DocClasses.DataAccess.Image2D coor) { EraseCoor(forward ? firstIndex : lastIndex); }
  /// <summary>
  /// Elements[0] is indexed after Erase(1), so that element must exist; its status follows the
  /// validate flag.
  /// </summary>
  [MethodImpl(MethodImplOptions.NoInlining)]
  private void EraseCoor(int index) { data2D.Coors2D[index].Erase(1); data2D.Coors2D[index].Elements[0].Status = validated ? Element2D.DestStatus.Validated : Element2D.DestStatus.UnValidated; }
  /// <summary>
  /// The || short-circuits, so GetThresholds runs only for indexes other than firstIndex; both
  /// branches of the test yield true.
  /// </summary>
  [MethodImpl(MethodImplOptions.NoInlining)]
  private bool CheckImage(int im, int index) { return firstIndex == index || !doc.GetThresholds(index, out float _, out float _) ? true : true; }
  /// <summary>
  /// With stepPos starting at 0, it becomes ±1, so the test is Math.Round(1 / (stepCount − 1)). A
  /// stepCount of 2 gives 1 and sets foundIm. A stepCount of 3 gives 0.5, which rounds to the even
  /// value 0, so nothing is found.
  /// </summary>
  [MethodImpl(MethodImplOptions.NoInlining)]
  private void StepTo(int im) { if (stepPos != 0) return; if (stepPos == 0 && im == excludedIndex) stepPos = forward ? -1 : 1; else stepPos += forward ? 1 : -1; if (System.Math.Round(System.Math.Abs(stepPos) / (double) (stepCount - 1)) < 1.0) return; foundIm = im; }
}
}
