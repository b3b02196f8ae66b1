using System;
using Ralralin.Utility_classes;
using DraleTix;
using System.Xml;
using NationalInstruments.DAQmx;
namespace Ralralin.DocClasses.Variable_Classes
{
    /// <summary>
    /// Variable built from two other variables joined by an operator; it reports itself as combined
    /// so callers can treat it apart from measured variables.
    /// </summary>
    public class CTwoVarCombiVar : CVariable
    {
        #region "Constantes de chaine XML"
        /// <summary>
        /// Element name written and read in XML; changing it stops existing saved documents from
        /// loading into this class.
        /// </summary>
        public const string XmlElem_CTwoVarCombiVar = "CTwoVarCombiVar";
        #endregion
        
        //*****Cas du prod de deux variables
        public string VarName1;
        /// <summary>
        /// Names of the two operand variables, kept apart from the references below.
        /// </summary>
        public string VarName2;
        public CVariable Variable1;
        public CVariable Variable2;

        //param du produit double
        private kInterVarOp      mMyOperator;
        //event listeners
        private EventHandler<VariableChangeEventArg> mVp1l;  
        /// <summary>
        /// Handlers kept as fields so the same delegate instances can later be removed from the
        /// operand variables.
        /// </summary>
        private EventHandler<VariableChangeEventArg> mVp2l;
       
      
      

        public override CVariable Copy()
        {
            CVariable ResVar=null;
            return ResVar;
        }

        public override void Copy(CVariable aVariable)
        {
        }

        /// <summary>
        /// Always true for this class.
        /// </summary>
        public override bool  IsCombinedVar()
        {
            return true;
        }
        /// <summary>
        /// As shown, this returns the default operator value whatever was passed to SetOperand.
        /// </summary>
        public kInterVarOp GetOperand()
        {
            return default(kInterVarOp);
        }

        public void SetOperand(kInterVarOp op)
        {
        }

        public override string GetUnitBaseName()
        {
            return null;
        }
        /// <summary>
        /// on retourne Varbiable 1 et 2 ranger par noramlisation
        /// </summary>
        /// <param name="first"></param>
        /// <param name="second"></param>
        private void OrderVariables(out CVariable first,out CVariable second)
        {
            first = null;
            second = null;
        }



        /// <summary>
        /// on retourne Varbiable 1 et 2 ranger par noramlisation
        /// </summary>
        /// <param name="first"></param>
        /// <param name="second"></param>
        private void OrderByNormalization(out CVariable first,out CVariable second)
        {
            first = null;
            second = null;
        }

      


      
        public override void InitVar()
        {
        }

        /// <summary>
        /// Listener attached to the first operand; currently does nothing on a change.
        /// </summary>
        private void OnVariable1Changed(object sender,VariableChangeEventArg e)
        {
           
           
        }

        private void OnVariable2Changed(object sender,VariableChangeEventArg e)
        {
          
            
        }





        public override void PrepareBeforeUsing()
        {
        }
        public override void SetUpUse(bool usage)
        {
        }

        public override void CleanUp()
        {
        }

        



       
        /// <summary>
        /// Sampling values below are all zero here, so any caller dividing by frequency or samples
        /// per image must handle zero.
        /// </summary>
        public override int GetFrequency()
        {
           
            return 0;
        }
        public override double GetPeriod()
        {
            return 0;
        }
       
        public override int NbEc2Im()
        {
            return 0;
            
        }

        public override double dNbEc2Im()
        {
            return 0;
            
        }
        public override int NuEchIm(int Im)
        {
           	return 0;

        }
        public override int cTimEch(double temps)
        {
           	return 0;

        }
        public override double cEchTim(double Ech)
        {
           	return 0;

        }
        public override int cEchIm(int Ech)
        {
           	return 0;

        }
        /// <summary>
        /// Always reports success with a value of zero, for every index including out-of-range
        /// ones.
        /// </summary>
        public override bool Calvar(int index,out double valeur)
        {
            valeur = 0;
           	return true;
            
        }
        

        public override void GetFrom(CSagaFile stream)
        {
         
        }

        public static void CompleteDictionary(XmlDictionary dictionary)
        {

        }

        public override void LoadFromXml(XmlReader reader)
        {
          
        }

        public override void PutTo(XmlWriter writer)
        {
           
        }
    }
}
