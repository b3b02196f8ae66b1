/*
 * Combines two other variables of the document into one by summing, subtracting, multiplying or
 * dividing their values sample by sample. Only the two names and the operator are saved to XML.
 * InitVar, called directly or through PrepareBeforeUsing, resolves the names into Variable1 and
 * Variable2 and subscribes to their change events, which are passed on as changes of this
 * variable. Every timing query is answered by whichever of the two has the higher frequency, and
 * Calvar reads the other one at the matching index.
 */
using System;
using Ralralin.Utility_classes;
using DraleTix;
using System.Xml;
using NationalInstruments.DAQmx;
namespace Ralralin.DocClasses.Variable_Classes
{
    public class CTwoVarCombiVar : CVariable
    {
        #region "Constantes de chaine XML"
        public const string XmlElem_CTwoVarCombiVar = "CTwoVarCombiVar";
        #endregion
        
        //*****Cas du prod de deux variables
        public string VarName1;
        public string VarName2;
        public CVariable Variable1;
        public CVariable Variable2;

        //param du produit double
        private kInterVarOp      mMyOperator;
        //event listeners
        private EventHandler<VariableChangeEventArg> mVp1l;  
        /// <summary>
        /// The handler delegates are kept in fields so that CleanUp removes the exact instances
        /// InitVar added. They stay null until the first InitVar, which CleanUp checks.
        /// </summary>
        private EventHandler<VariableChangeEventArg> mVp2l;
       
      
      

        public override CVariable Copy()
        {
            CTwoVarCombiVar ResVar = new CTwoVarCombiVar();
            ResVar.Copy(this);
            return ResVar;
        }

        public override void Copy(CVariable aVariable)
        {
            // The cast throws InvalidCastException for any other kind of variable. The two source
            // variables are shared by reference rather than duplicated, and the handler fields are
            // not copied, so the copy follows no events until its own InitVar runs.
            CTwoVarCombiVar var = (CTwoVarCombiVar)aVariable;
            base.Copy(aVariable);
            VarName1 = var.VarName1;
            VarName2 = var.VarName2;
            Variable1 = var.Variable1;
            Variable2 = var.Variable2;
            mMyOperator = var.mMyOperator;
        }

        public override bool  IsCombinedVar()
        {
            return true;
        }
        public kInterVarOp GetOperand()
        {
            return mMyOperator;
        }

        public void SetOperand(kInterVarOp op)
        {
            mMyOperator = op;
        }

        /// <summary>
        /// The unit of the first variable, which the second shares.
        /// </summary>
        public override string GetUnitBaseName()
        {
            return Variable1 != null ? Variable1.GetUnitBaseName() : "";
        }
        /// <summary>
        /// on retourne Varbiable 1 et 2 ranger par noramlisation
        /// </summary>
        /// <param name="first"></param>
        /// <param name="second"></param>
        private void OrderVariables(out CVariable first,out CVariable second)
        {
            // The samples of the combined variable are those of the faster variable.
            bool firstFaster = Variable2 == null || (Variable1 != null && Variable1.GetFrequency() >= Variable2.GetFrequency());
            // Ties go to Variable1, and a missing variable loses: with Variable1 null and
            // Variable2 set, Variable2 becomes first, and with both null, both outputs are null.
            first = firstFaster ? Variable1 : Variable2;
            second = firstFaster ? Variable2 : Variable1;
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

      


      
        /// <summary>
        /// Finds the two variables by their names and follows their changes.
        /// </summary>
        public override void InitVar()
        {
            // Unsubscribes from the variables currently held, so repeated calls neither stack
            // handlers nor keep listening to variables about to be replaced.
            CleanUp();
            if (document != null)
            {
                // When a name is not found, the variable already held is kept, so a pair set
                // directly or by Copy survives without a document match.
                Variable1 = document.Variables.GetVarByName(VarName1) ?? Variable1;
                Variable2 = document.Variables.GetVarByName(VarName2) ?? Variable2;
            }
            mVp1l = OnVariable1Changed;
            mVp2l = OnVariable2Changed;
            if (Variable1 != null)
                Variable1.VariableChanged += mVp1l;
            if (Variable2 != null)
                Variable2.VariableChanged += mVp2l;
        }

        /// <summary>
        /// A change of either variable is a change of the combination.
        /// </summary>
        private void OnVariable1Changed(object sender,VariableChangeEventArg e)
        {
            OnVariableChanged(e.Reason, e.Info);
        }

        private void OnVariable2Changed(object sender,VariableChangeEventArg e)
        {
            OnVariableChanged(e.Reason, e.Info);
        }

        public override void PrepareBeforeUsing()
        {
            InitVar();
        }
        public override void SetUpUse(bool usage)
        {
            // Marks both sources the same way, since Calvar reads from them.
            Used = usage;
            Variable1?.SetUpUse(usage);
            Variable2?.SetUpUse(usage);
        }

        public override void CleanUp()
        {
            if (Variable1 != null && mVp1l != null)
                Variable1.VariableChanged -= mVp1l;
            if (Variable2 != null && mVp2l != null)
                Variable2.VariableChanged -= mVp2l;
        }

        



       
        /// <summary>
        /// Frequency, period and the index conversions below all come from the faster variable, so
        /// a combined index is an index of that variable. Each returns zero when neither variable
        /// is set.
        /// </summary>
        public override int GetFrequency()
        {
            OrderVariables(out CVariable first, out _);
            return first != null ? first.GetFrequency() : 0;
        }
        public override double GetPeriod()
        {
            OrderVariables(out CVariable first, out _);
            return first != null ? first.GetPeriod() : 0;
        }
       
        public override int NbEc2Im()
        {
            OrderVariables(out CVariable first, out _);
            return first != null ? first.NbEc2Im() : 0;
        }

        public override double dNbEc2Im()
        {
            OrderVariables(out CVariable first, out _);
            return first != null ? first.dNbEc2Im() : 0;
        }
        public override int NuEchIm(int Im)
        {
            OrderVariables(out CVariable first, out _);
            return first != null ? first.NuEchIm(Im) : 0;
        }
        public override int cTimEch(double temps)
        {
            OrderVariables(out CVariable first, out _);
            return first != null ? first.cTimEch(temps) : 0;
        }
        public override double cEchTim(double Ech)
        {
            OrderVariables(out CVariable first, out _);
            return first != null ? first.cEchTim(Ech) : 0;
        }
        public override int cEchIm(int Ech)
        {
            OrderVariables(out CVariable first, out _);
            return first != null ? first.cEchIm(Ech) : 0;
        }
        /// <summary>
        /// The operator applied to the values of the two variables at the same time: the sample
        /// index is the faster variable's, and the slower one is read at the same time.
        /// </summary>
        public override bool Calvar(int index,out double valeur)
        {
            valeur = 0;
            OrderVariables(out CVariable first, out CVariable second);
            if (first == null || second == null)
                return false;
            // With equal frequencies both variables share the index. Otherwise first.cEchTim turns
            // the index into the value that second.cTimEch maps back to second's own index.
            int index2 = first.GetFrequency() == second.GetFrequency() ? index : second.cTimEch(first.cEchTim(index));
            if (!first.Calvar(index, out double a) || !second.Calvar(index2, out double b))
                return false;
            // Undoes the ordering swap so the operator always takes Variable1 then Variable2: with
            // Variable1 = 3 and Variable2 = 5, Diff gives -2 whichever is faster.
            if (first != Variable1)
            {
                double t = a;
                a = b;
                b = t;
            }
            switch (mMyOperator)
            {
                case kInterVarOp.Sum: valeur = a + b; break;
                case kInterVarOp.Diff: valeur = a - b; break;
                case kInterVarOp.Mult: valeur = a * b; break;
                // Any operator other than the three above divides. A zero b gives infinity or NaN,
                // as double arithmetic does, rather than an exception.
                default: valeur = a / b; break;
            }
           	return true;
        }
        

        public override void GetFrom(CSagaFile stream)
        {
         
        }

        public static void CompleteDictionary(XmlDictionary dictionary)
        {
            CVariable.CompleteDictionary(dictionary);
            // Registers this element and its three attribute names after the base keys, matching
            // what PutTo writes.
            dictionary.AddKeys(new string[] { XmlElem_CTwoVarCombiVar, "Variable1", "Variable2", "Operator" });
        }

        public override void LoadFromXml(XmlReader reader)
        {
            base.LoadFromXml(reader);
            // Only the names are read here, and InitVar later resolves them. A missing Operator
            // attribute falls back to Sum, while an unknown name makes Enum.Parse throw.
            reader.ReadToFollowing(XmlElem_CTwoVarCombiVar);
            VarName1 = reader.GetAttribute("Variable1");
            VarName2 = reader.GetAttribute("Variable2");
            mMyOperator = (kInterVarOp)Enum.Parse(typeof(kInterVarOp), reader.GetAttribute("Operator") ?? nameof(kInterVarOp.Sum));
        }

        public override void PutTo(XmlWriter writer)
        {
            base.PutTo(writer);
            writer.WriteStartElement(XmlElem_CTwoVarCombiVar);
            // Null names are written as empty attributes, so the element always carries all three.
            writer.WriteAttributeString("Variable1", VarName1 ?? "");
            writer.WriteAttributeString("Variable2", VarName2 ?? "");
            writer.WriteAttributeString("Operator", mMyOperator.ToString());
            writer.WriteEndElement();
        }
    }
}
