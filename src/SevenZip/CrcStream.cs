/*
 * Two exception types with fixed messages, one for bad data and one for bad parameters.
 */
using System;

namespace SevenZip
{
	class DataErrorException : System.ApplicationException
	{
		public DataErrorException() : base("Data Error") {}
	}

	class InvalidParamException : System.ApplicationException
	{
		public InvalidParamException() : base("Invalid Parameter") {}
	}
}
