// Stand-in for the platform's Welririx.Core.Data.ComparisonOperator (enum): called members only.
using System;

namespace Welririx.Core.Data
{
	public enum ComparisonOperator
	{
		BeginsWithIgnoreCase,
		Contains,
		Equal,
		Equals,
		EqualsIgnoreCaseTrailing,
		EqualsTo,
		EqualsWithCase,
		EqualTo,
		GreaterThan,
		GreaterThanEqualTo,
		GreaterThanOrEqual,
		GreaterThanOrEquals,
		Is,
		IsNull,
		LessThanOrEqual,
		LessThanOrEquals,
		Like,
		NotBetweenList,
		NotIn
	}
}
