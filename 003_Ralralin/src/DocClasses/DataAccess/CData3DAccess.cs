using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using Ralralin.DocClasses.Markers_Classes;
using Ralralin.Utility_classes;
using System.IO.Compression;

namespace Ralralin.DocClasses.DataAccess
{
	public partial class CData3DAccess : CDataAccess
	{
		/// <summary>
		/// One Image3D per frame; every frame is expected to hold the same marker count.
		/// </summary>
		List<Image3D> Data3DList;       // file container for 3D-data
		List<Image3D> ImportedData3DList;
        public SPoint3D Barycenter, Mini, Maxi;
		IDocument myDocPtr;		// document owning the data
		const int nbfImportedMarkers3D = 43;	// imported markers per image in dat3d

		public CData3DAccess(IDocument theDoc, int NbIm, int nbf_o, int nbf_v)
		{
			myDocPtr = theDoc;

			ReserveData3D(NbIm, nbf_o, nbf_v);
		}

		public CData3DAccess() : base()
		{
			// obligé de définir le constructeur par défaut because here constructeur par copie defined
			myDocPtr = null;
			Data3DList=null;
			ImportedData3DList=null;
		}

		public CData3DAccess(CDocument theDoc) : base()
		{
			// obligé de définir le constructeur par défaut because here constructeur par copie defined
			myDocPtr = theDoc;
			Data3DList=null;
			ImportedData3DList=null;
		}

		/// <summary>
		/// The copy shares both lists with the source rather than duplicating them.
		/// </summary>
		public CData3DAccess(CData3DAccess aDataPath) : base()
		{
			// constructeur par copie
			Copy(aDataPath);
		}

		public CData3DAccess GetCopy()
		{
			CData3DAccess aDataPath = new CData3DAccess();
			aDataPath.Copy(this);

			return aDataPath;
		}

		public void Copy(CData3DAccess srcData3DAccess)
		{
			myDocPtr = srcData3DAccess.myDocPtr;
			SetData3DArrays(srcData3DAccess);
		}			

		// Here we compute also Data3DList
		public void ReserveData3D(int NbIm, int nbf, bool goodPoint)
		{
			Data3DList = new List<Image3D>();
			ImportedData3DList = new List<Image3D>();

			for(int i = 0; i < NbIm; i++)	{
				Image3D im = new Image3D(nbf, goodPoint); 
				Data3DList.Add(im);
			}
			ReserveImpData3D(NbIm);
		}

		public void ReserveData3D(int NbIm, int nbf_o, int nbf_v)
		{
			Data3DList = new List<Image3D>();
			ImportedData3DList = new List<Image3D>();

			for(int i = 0; i < NbIm; i++) {
				// Every frame starts with nbf_o + nbf_v bad markers, and the imported list starts
				// empty.
				Image3D im = new Image3D(nbf_o + nbf_v, false);
				Data3DList.Add(im);
			}

			ReserveImpData3D(NbIm);
		}

		public void ReserveData3D(int NbIm, bool importedToo)
		{
			Data3DList = new List<Image3D>();
			// When importedToo is false, the existing imported list is kept.
			if(importedToo) // if not, constructor can already have created structures on correct way
				ImportedData3DList = new List<Image3D>();
		}

		public void ReserveImpData3D(int NbIm, int nbf_i) // nbf_i = nb of imported mrkers per image
		{
			ImportedData3DList = new List<Image3D>();

			for(int i = 0; i < NbIm; i++) {
				Image3D im = new Image3D(nbf_i, true); // goodPoint = true
				ImportedData3DList.Add(im);
			}
		}

		public void ReserveImpData3D(int NbIm)
		{
			ImportedData3DList = new List<Image3D>();
		}

		public void GetData3DArrays(out List<Image3D> mainData3D, out List<Image3D> impData3D)
		{
			mainData3D = Data3DList;
			impData3D = ImportedData3DList;
		}

		public void SetData3DArrays(List<Image3D> mainData3D, List<Image3D> impData3D)
		{
			Data3DList = mainData3D;
			ImportedData3DList = impData3D;
		}

		public void SetData3DArrays(CData3DAccess aDataPath)
		{
			Data3DList = aDataPath.Data3DList;
			ImportedData3DList = aDataPath.ImportedData3DList;
		}
		/// <summary>
		/// A cleared marker becomes the origin and is still flagged good.
		/// </summary>
		public override void ClearMarkerCoordinatesAtIm(int Im, int number)
		{
			Data3DList[Im].Points[number]=new SPoint3D(0, 0, 0);
			Data3DList[Im].Points[number].GoodMarker=true;
		}

		public override void EraseCoordinatesAtIm(int Im)
		{
			// The marker count is taken from frame 0, not from frame Im.
			for (int i=0;i<Data3DList[0].Points.Length;i++)
				ClearMarkerCoordinatesAtIm(Im, i);
		}

		public List<Image3D> Data3D
        {
            get { return Data3DList; }
		    set { Data3DList = value; }
        }

		public List<Image3D> ImportedData3D 
        {
            get { return ImportedData3DList; }
		    set { ImportedData3DList = value; }
        }

		public override int NbImages
		{
			get { return Data3DList.Count; }
		}

		public int NbMarqueurs
		{
			// Assumes frame 0 exists and represents all frames.
			get { return Data3DList[0].Points.Length; }
		}

		/// <summary>
		/// Despite its name, this returns the total of good markers over all frames.
		/// </summary>
		public int MissingCount() // instead of a singleimage version
		{
			int nb = 0;

			foreach(Image3D i3D in Data3DList)
				nb += i3D.GoodMarkersCount;

			return nb;
		}

		public bool Get3DCoordinatesAtIm(int Im, int number, out SPoint3D aSPoint3D)
		{
			aSPoint3D = Data3DList[Im].Points[number];

			return aSPoint3D.GoodMarker;
		}

        public bool Get3DCoordinatesAt(double time, int number, out SPoint3D aSPoint3D)
        {
            int Im;

            // The time is mapped to a frame index by the document before the lookup.
            Im = myDocPtr.cTimeIm(time);

            return Get3DCoordinatesAtIm(Im, number, out aSPoint3D);
        }

        public void Set3DCoordinatesAtIm(int Im, int number, SPoint3D aSPoint3D)
		{
			Data3DList[Im].Points[number] = aSPoint3D;
		}

		// Obsolète?
		public bool Get3DCoordinatesAtIm(int Im, int number, float[] aPoint3D)
		{
			SPoint3D aSPointV;
			aSPointV = Data3DList[Im].Points[number];

			aPoint3D[0] = aSPointV.x;
			aPoint3D[1] = aSPointV.y;
			aPoint3D[2] = aSPointV.z;

			return aSPointV.GoodMarker;
		}

		// Obsolète?
		public void Set3DCoordinatesAtIm(int Im, int number, float[] aPoint3D)
		{
			Data3DList[Im].Points[number].Set(aPoint3D);
		}

		public bool Get3DCoordinatesAtIm(int Im, int number, VELDENOR.VectorD aPoint3D)
		{
			SPoint3D aSPointV;
			aSPointV = Data3DList[Im].Points[number];

			aPoint3D[0] = aSPointV.x;
			aPoint3D[1] = aSPointV.y;
			aPoint3D[2] = aSPointV.z;

			return aSPointV.GoodMarker;
		}

		public void Set3DCoordinatesAtIm(int Im, int number, VELDENOR.VectorD aPoint3D)
		{
			SPoint3D aSPointV = new SPoint3D();

			aSPointV.x = (float)aPoint3D[0];
			aSPointV.y = (float)aPoint3D[1];
			aSPointV.z = (float)aPoint3D[2];
			aSPointV.GoodMarker = true;

			Data3DList[Im].Points[number] = aSPointV;
		}

		public bool Get3DCoordinatesAtIm(int Im, int number, out SlimDX.Vector3 aPoint3D)
		{
			SPoint3D aSPointV;
			aSPointV = Data3DList[Im].Points[number];

			aPoint3D.X = aSPointV.x;
			aPoint3D.Y = aSPointV.y;
			aPoint3D.Z = aSPointV.z;

			return aSPointV.GoodMarker;
		}

		public byte[] ToBinary(int firstIm = 0, int lastIm = -1)
        {
            MemoryStream ms = new MemoryStream();
            BinaryWriter bw = new BinaryWriter(ms);

			int fIm = firstIm;
			// An out-of-range first frame falls back to 0, and a last frame <= 0 or past the end
			// falls back to NbImages. Example: (5, -1) with 100 frames writes header 5 and 100.
			if (firstIm<0 || firstIm>=NbImages) fIm=0;
			int lIm = lastIm;
			if (lastIm<=0 || lastIm>NbImages) lIm=NbImages;

			// The first nbf_o markers are taken as the Nbtc markers and the rest as nbf_v, so each
			// frame row is NbMarqueurs points long.
			int nbf_o = myDocPtr.Nbf_o;
			int nbf_v = NbMarqueurs - nbf_o;

			// save header: //20140120
			bw.Write(fIm);
			bw.Write(lIm);
			bw.Write(nbf_o);
			bw.Write(nbf_v);
			// Three reserved doubles keep the header at 40 bytes: four ints and three doubles.
			bw.Write(0.0); // placeholders for added infos in the future
			bw.Write(0.0);
			bw.Write(0.0);

			int nbf = nbf_o + nbf_v;
            // Only the frames fIm to lIm - 1 are written: readers read lIm - fIm frames into their
            // first places.
            foreach(Image3D im3d in Data3D.Skip(fIm).Take(lIm - fIm))
                for(int j = 0; j < nbf; j++) {
                    bw.Write(im3d.Points[j].x);
					bw.Write(im3d.Points[j].y);
					bw.Write(im3d.Points[j].z);
					// Each point takes 13 bytes: three floats and a one-byte bool.
					bw.Write(im3d.Points[j].GoodMarker);
				}

            // Imported frames of the same range are written with a fixed 43 points, and frames
            // whose array is null are skipped. The reader below expects 43 points for every frame.
            foreach(Image3D im3d in ImportedData3D.Skip(fIm).Take(lIm - fIm))
				if (im3d.Points!=null)
                for(int j = 0; j < 43; j++) {
                    bw.Write(im3d.Points[j].x);
					bw.Write(im3d.Points[j].y);
					bw.Write(im3d.Points[j].z);
					bw.Write(im3d.Points[j].GoodMarker);
				}

            return ms.ToArray();
        }

        public bool LoadFrom(byte[] data)
        {
            MemoryStream ms = new MemoryStream(data);
            BinaryReader br = new BinaryReader(ms);

			ReadData(br, data.Length);
					
            return true;
        }

        /// <summary>
        /// Fills Data3D and ImportedData3D in place; frames are reserved at the header's size when
        /// fewer are held. The imported markers are read when the length leaves room for them,
        /// as ToBinary writes them only when there are some.
        /// </summary>
        void ReadData(BinaryReader reader, int length)
        {
            int fIm = reader.ReadInt32();
			int lIm = reader.ReadInt32();
			int nbf_o = reader.ReadInt32();  
			int nbf_v = reader.ReadInt32();  
			double p1 = reader.ReadDouble(); 
			double p2 = reader.ReadDouble();
			double p3 = reader.ReadDouble(); 
			int NbIm = lIm-fIm;
			int nbf = nbf_o + nbf_v;
			if (Data3D == null || Data3D.Count < NbIm)
				ReserveData3D(NbIm, nbf_o, nbf_v);

            for(int i = 0; i < NbIm; i++) {
                for(int j = 0; j < nbf; j++) {
                    var x = reader.ReadSingle();
					var y = reader.ReadSingle();
					var z = reader.ReadSingle();
					var g = reader.ReadBoolean();
					Data3D[i].Points[j].x = x;
					Data3D[i].Points[j].y = y;
					Data3D[i].Points[j].z = z;
					Data3D[i].Points[j].GoodMarker = g;
                }
            }

			if (reader.BaseStream.Position >= length)
				return;
			if (ImportedData3D.Count < NbIm)
				ReserveImpData3D(NbIm, nbfImportedMarkers3D);
            for(int i = 0; i < NbIm; i++) {
                for(int j = 0; j < 43; j++) {
                    var x = reader.ReadSingle();
					var y = reader.ReadSingle();
					var z = reader.ReadSingle();
					var g = reader.ReadBoolean();
					ImportedData3D[i].Points[j].x = x;
					ImportedData3D[i].Points[j].y = y;
					ImportedData3D[i].Points[j].z = z;
					ImportedData3D[i].Points[j].GoodMarker = g;
                }
            }
        }

		public void s_dat3d(CSagaFile file, int firstIm, int lastIm)
        {
			int fIm = firstIm;
			if (firstIm<0 || firstIm>=NbImages) fIm=0;
			int lIm = lastIm;
			if (lastIm<=0 || lastIm>NbImages) lIm=NbImages;

			int nbf_o = myDocPtr.Nbf_o;
			int nbf_v = NbMarqueurs - nbf_o;

			// save header: //20140120
			file.Write(fIm);
			file.Write(lIm);
			file.Write(nbf_o);
			file.Write(nbf_v);
			file.Write(0.0); // placeholders for added infos in the future
			file.Write(0.0);
			file.Write(0.0);

			int nbf = nbf_o + nbf_v;
            foreach(Image3D im3d in Data3D.Skip(fIm).Take(lIm - fIm))
                for(int j = 0; j < nbf; j++) {
                    file.Write(im3d.Points[j].x);
					file.Write(im3d.Points[j].y);
					file.Write(im3d.Points[j].z);
					file.Write(im3d.Points[j].GoodMarker);
				}

            foreach(Image3D im3d in ImportedData3D.Skip(fIm).Take(lIm - fIm))
				if (im3d.Points!=null)
                for(int j = 0; j < 43; j++) {
                    file.Write(im3d.Points[j].x);
					file.Write(im3d.Points[j].y);
					file.Write(im3d.Points[j].z);
					file.Write(im3d.Points[j].GoodMarker);
				}
        }

        public bool r_dat3d(CSagaFile file, bool imported)
		{
			int fIm = file.ReadInt32();
			int lIm = file.ReadInt32();
			int nbf_o = file.ReadInt32(); 
			int nbf_v = file.ReadInt32();

			// placeholders for added infos in the future
			file.ReadDouble();
			file.ReadDouble();
			file.ReadDouble();

			int NbIm = lIm-fIm;
			int nbf = nbf_o + nbf_v;

            for(int i = 0; i < NbIm; i++)
                for(int j = 0; j < nbf; j++) {
                    var x = file.ReadSingle();
					var y = file.ReadSingle();
					var z = file.ReadSingle();
					var g = file.ReadBoolean();
					Data3D[i].Points[j].x = x;
					Data3D[i].Points[j].y = y;
					Data3D[i].Points[j].z = z;
					Data3D[i].Points[j].GoodMarker = g;
                }

			if(imported)
				for(int i = 0; i < NbIm; i++)
					for(int j = 0; j < nbfImportedMarkers3D; j++) {
						var x = file.ReadSingle();
						var y = file.ReadSingle();
						var z = file.ReadSingle();
						var g = file.ReadBoolean();
						ImportedData3D[i].Points[j].x = x;
						ImportedData3D[i].Points[j].y = y;
						ImportedData3D[i].Points[j].z = z;
						ImportedData3D[i].Points[j].GoodMarker = g;
					}

            return true;
		}

		/// <summary>
		/// When async is true, the caller gets a thread that is already running and must join it
		/// before reading Barycenter, Mini or Maxi; otherwise null is returned.
		/// </summary>
		public Thread ComputeLimits(bool async)
		{
			Thread threadLimits = null;

			if(async == false)
				ComputeGlobalLimits();
			else {
				threadLimits = new Thread(ComputeGlobalLimits);
				threadLimits.Start();
			}

			return threadLimits;
		}

		private void ComputeGlobalLimits()
		{
			// Runs only when this object is the document's own 3D data.
			if(myDocPtr == null || this != myDocPtr.Data3DPath)
				return;

			int first = 0, np, k, cnt=0;
			double sx=0, sy=0, sz=0;
			bool found;
			// The ±9999 seeds stay in place when no sample qualifies, so the bounds hold only
			// coordinates within that range.
			SPoint3D mini = new SPoint3D(9999.0f, 9999.0f, 9999.0f);
			SPoint3D maxi = new SPoint3D(-9999.0f, -9999.0f, -9999.0f);

			// test cf. Witness 20130613
			Barycenter.x = Barycenter.y = Barycenter.z = 0.0f;

			for(int i=0; i<myDocPtr.Nbf_o; i++)	{			
				found = false;
				np = Data3DList.Count;
				k = i;

				for(int j=0; j<np; j++)	{
					// The first good sample of each marker is skipped for the bounds and is used
					// only for the barycenter.
					if(Data3DList[j].Points[k].GoodMarker)	{
						if(found == false)	{
							first = j;						
							found = true;
						}	
						else {
							SPoint3D aPt = Data3DList[j].Points[k];
							if(aPt.x > maxi.x) maxi.x = aPt.x;
							if(aPt.x < mini.x) mini.x = aPt.x;
							if(aPt.y > maxi.y) maxi.y = aPt.y;
							if(aPt.y < mini.y) mini.y = aPt.y;
							if(aPt.z > maxi.z) maxi.z = aPt.z;
							if(aPt.z < mini.z) mini.z = aPt.z;
						}
					}
				}

				// test cf. Witness 20130613
				if(found) {
					SPoint3D aPt = Data3DList[first].Points[k];
					sx += aPt.x;
					sy += aPt.y;
					sz += aPt.z;
					cnt++;
				}
			}

			// test cf. Witness 20130613
			Barycenter.x = (float)sx/cnt;
			Barycenter.y = (float)sy/cnt;
			Barycenter.z = (float)sz/cnt;

			Mini = mini;
			Maxi = maxi;
		}

		public void ComputeLimits(int markerIdx, out SPoint3D mini, out SPoint3D maxi)
		{
			mini = new SPoint3D(9999.0f, 9999.0f, 9999.0f);
			maxi = new SPoint3D(-9999.0f, -9999.0f, -9999.0f);

			foreach(Image3D im3d in Data3DList)
				if(im3d.ContainsMarker(markerIdx)) {
					SPoint3D aPt = im3d.Points[markerIdx];
					if(aPt.x > maxi.x) maxi.x = aPt.x;
					if(aPt.x < mini.x) mini.x = aPt.x;
					if(aPt.y > maxi.y) maxi.y = aPt.y;
					if(aPt.y < mini.y) mini.y = aPt.y;
					if(aPt.z > maxi.z) maxi.z = aPt.z;
					if(aPt.z < mini.z) mini.z = aPt.z;
				}
		}

		public double ComputeVelocity(int Im, int Im_1, int num)
		{
			// because velocity R2(new) = (R2 - R1)/dT => R2=R2(old) and R1 = Im_1 = Im-1, W=velocity
			// dx2 + R2y2  = dx1 + (R2y1 + Wd)^2 follows by : -2 Wd R2y1 = dx1 - dx2 + R2y1^2 - d^2*W^2
			//avec d=dt, R2y1 =R2y(n-1), R2x2=R2x-1, dx1 = R1x(n-2) - R1x(n-3) et R2x1 = R2x(n-2) 
			// or computing from the data stream, we get R2x(n), R2x(n-1), R2x(n-2), R1x(n-2) and R1x(n-3)
			// then we have, fot R2x : d -> d+1, and 1 -> 2, and for R2y: same as dypath: d -> d+2 (2 numbers before)
			// steps for x, y and z are independent
			return 0.0;
		}

		public int FirstImageContaining(List<int> mrkNumList)
		{
			int result = -1;

			// LastNonEmptyImage is called again on each pass of the loop.
			for(int Im=0; Im<=LastNonEmptyImage(); Im++) {
				if(Data3DList[Im].ContainsMarkerNumList(mrkNumList))
				{
					result = Im;
					break;
				}
			}

			return result;
		}

		public bool ContainsMarkerNumList(int Im, List<int> mrkNumList)
		{
			return Data3DList[Im].ContainsMarkerNumList(mrkNumList);
		}

		public int FirstImageContaining(Marker marker)
		{
			int Im = FirstNonEmptyImage();

			while(Im <= LastNonEmptyImage() && !Data3DList[Im].ContainsMarker(marker))
				Im++;

			return (Im <= LastNonEmptyImage()) ? Im : -1;
		}

		public int LastImageContaining(Marker marker) // renvoie la dernière image qui contient le marqueur Marker.
		{
			int Im = LastNonEmptyImage();

			while (Im >= FirstNonEmptyImage() && !Data3DList[Im].ContainsMarker(marker))
				Im--;

			return (Im >= FirstNonEmptyImage()) ? Im : -1;
		}

		public override int FirstNonEmptyImage()
		{
			int result = -1;
            for (int i = 0; i < NbImages; i++) if (Data3DList[i] != null){ result = i; break; } 
            return result;
		}

		public override int LastNonEmptyImage()
		{
			int result = -1;
            for (int i = NbImages - 1; i >= 0; i--) if (Data3DList[i] != null) { result = i; break; }
            return result;
		}

		/// <summary>
		/// Returns 0 when no frame is complete, so that value cannot be told apart from a real
		/// complete frame 0.
		/// </summary>
		public override int FirstCompleteImage() // cas hypothétique où toutes les images sont incomplètes. Inutile de le tester car déjà tester dans les fonctions Display
		{
			int result = 0;
			int Im = FirstNonEmptyImage();
			while(Im <= LastNonEmptyImage() && !IsImageComplete(Im))	{
				Im++;
			}
			return (Im < NbImages) ? Im : result;
		}

		public override int FirstCompleteImage(ImageSequence ImSeq)
		{
			Double firstTime = ImSeq.FromIm;
			Double lastTime  = ImSeq.ToIm;

			int firstIm = FirstCompleteImage();
			int lastIm = LastCompleteImage();

			int count = lastIm - firstIm;

			// A sequence outside the complete images keeps the complete images' range.
			if (firstTime < firstIm || lastTime > lastIm)
            {
			}
			else
			{
				firstIm = (int)firstTime;
				count = (int)(lastTime - firstTime + 1);	
			}

			// Any frame with a bad marker moves the result one frame past it, so the result ends
			// up after the last incomplete frame in the range.
			for(int i=firstIm, end=firstIm+count; i<end; i++) {
				foreach(SPoint3D p in Data3DList[i].Points) {
					if(p.GoodMarker == false) {
						firstIm = i+1;
						break;
					}
				}
			}

			return firstIm;
		}


		public int LastCompleteImage()
		{
			int result = 0;
			int Im = LastNonEmptyImage();
			while(Im >= FirstNonEmptyImage() && !IsImageComplete(Im))	{
				Im--;
			}
			return (Im >= 0) ? Im : result;
		}

		public override bool IsImageComplete(int Im)
		{
			if(Data3DList[Im] == null)
				return false;

			return Data3DList[Im].IsImageComplete();
		}

		public override bool ExchangeMarker(int Im, int number1, int number2)
		{
			if(number1 == number2)
				return false;

			Image3D theIm = Data3DList[Im]; 
			SPoint3D temp = theIm.Points[number1];

			theIm.Points[number1] = theIm.Points[number2];
			theIm.Points[number2] = temp;

			return true;
		}

		public override void SuppressMarkerNum(int Im, int number)
		{	// cercle la marqueur non visible dans le repère local par un SPoint3D.BadMarker
			if(Data3DList[Im].Points != null)
				Data3DList[Im].Points[number].SetBadMarker();
		}

		public void SetMarkerGood(int Im, int number, bool good)
		{
			if(Data3DList[Im].Points != null)
			{
				Data3DList[Im].Points[number].GoodMarker = good;
			}
		}

		public override int Get_nbMarkersAtIm(int Im)
		{
			return Data3DList[Im].GoodMarkersCount;
		}

		public override int Get_nbMarkers()
		{
			//04 Juillet 2014: On the first image it searched for non conform Data3dList with only 17 markers
			//by adding a loop to search for the conform Data3dList it has been avoided.
			for (int Im = 0; Im < Data3DList.Count; Im++)
			{
				// Only a frame with exactly 500 points counts; if none exists, an exception is
				// thrown.
				if (Data3DList[Im].Points.Length == 500)
					return Data3DList[Im].GoodMarkersCount;
			}
			throw new ApplicationException();
		}

		public int GetNthGoodMarker(int Im, int goodIndex)
		{
			int count = 0;
			SPoint3D[] points = Data3DList[Im].Points;

			for(int i = 0; i < points.Length; i++)
				if(points[i].GoodMarker) {
					if(count == goodIndex)
						return i;
					count++;
				}

			return -1;
		}

		public SPoint3D GetNthGoodMarkerAtIm(int Im, ref int goodIndex) // ref goodIndex is modified !!!
		{
			// Post-increment: the lookup uses the current goodIndex and then advances the caller's
			// counter, so repeated calls walk through the good markers in order.
			int idx = GetNthGoodMarker(Im, goodIndex++);

			return idx >= 0 ? Data3DList[Im].Points[idx] : SPoint3D.BadMarker;
		}

		/* GetMarkerIndex : retourne l'index du marqueur de numéro number
					      dans la structure d'image Im
						  -1 si ce marqueur n'est pas là	*/
		public override int GetMarkerIndex(int Im, int number)// -1 si ce marqueur n'est pas présent
		{
			return GetMarkerIndex1(Im, number);
		}

		public override int GetMarkerIndex1(int Im, int number)// -1 si ce marqueur n'est pas présent
		{
			int rt = (IsMarkerPresent(Im, number) ? number : -1);

			return rt;		// number mais pas exactement (trop long)		
		}

		public bool IsMarkerPresent(int Im, int number)
		{
			// A marker counts as present when the product x*y is nonzero, so a point with x or y
			// at 0 reads as absent. The validity flag is ignored, and NaN counts as present.
			return (Data3DList[Im].Points[number].x * Data3DList[Im].Points[number].y != 0);
		}
	} // fin class CData3DAccess
}
