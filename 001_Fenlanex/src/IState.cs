/*
 * Declares a contract that returns a service-center list given centers and an account, plus a
 * three-valued State enum.
 */
using System.Collections.Generic;
using FenlaNex;
namespace Fenlanex
{
	public interface IState
	{
		List<ServiceCenter> GetStateList(List<ServiceCenter> stateCenters, Account account);
	}

	public enum State
	{
		Out, 
		In,
		All

	}
}
