/*
 * Holders that each carry one Diplom or one Grade object.
 */
using Diploma.Model;

namespace Diploma.MessageInfrastructure
{
	public class DiplomMessageCommunicator
	{
		public Diplom Dpl { get; set; }
	}

	public class GradeMessageCommunicator
	{
		public Grade Grd { get; set; }
	}
}
