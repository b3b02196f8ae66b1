namespace Ralralin.DocClasses.Variable_Classes
{
	#region Définition d'un évènement pour la variable sans fil

	/// <summary>
	/// Classe qui encapsule les arguments d'une variable sans fil.
	/// </summary>
	public class VariableChangeEventArg : System.EventArgs
	{
		/// <summary>
		/// Reason is a plain int code with no enumeration shown; sender and receiver must agree on
		/// its values.
		/// </summary>
		private int mReason;
		private object mInfo;

		/// <summary>
		///  Raison du changement de la variable.
		/// </summary>
		public int Reason
		{
			get { return mReason; }
			set { mReason = value; }
		}

		/// <summary>
		///  Information supplémentaire disponible de la variable.
		/// </summary>
		public object Info
		{
			get { return mInfo; }
			set { mInfo = value; }
		}

		/// <summary>
		/// Contruit de l'instance d'un VariableChangeEventArg.
		/// </summary>
		/// <param name="reason"></param>
		/// <param name="info"></param>
		public VariableChangeEventArg( int reason, object info )
		{
			this.mReason = reason;
            this.mInfo = info;
        }
	}
	#endregion
}
