// Stand-in for the Moserware secret-sharing library: the types the callers name, so they compile.
// Nothing here recombines a secret: every member throws NotSupportedException.
using System;
using System.Collections.Generic;
using System.Numerics;
using Moserware.Numerics;

namespace Moserware.Numerics
{
    public class FiniteFieldPoint
    {
        public BigInteger PolynomialValue => throw new NotSupportedException("Secret recombination is not available.");
    }

    public static class BigIntegerExtensions
    {
        public static byte[] ToUnsignedBigEndianBytes(this BigInteger value)
        {
            throw new NotSupportedException("Secret recombination is not available.");
        }
    }
}

namespace Moserware.Algebra
{
    public static class LagrangeInterpolator
    {
        public static FiniteFieldPoint EvaluateAtZero(IEnumerable<FiniteFieldPoint> points)
        {
            throw new NotSupportedException("Secret recombination is not available.");
        }
    }
}

namespace Moserware.Security.Cryptography
{
    public class SecretShare
    {
        public FiniteFieldPoint Point => throw new NotSupportedException("Secret recombination is not available.");

        public static SecretShare Parse(string share)
        {
            throw new NotSupportedException("Secret recombination is not available.");
        }
    }

    public class SsssDiffuser
    {
        public BigInteger Unscramble(BigInteger value, int byteCount)
        {
            throw new NotSupportedException("Secret recombination is not available.");
        }
    }
}
