/*
 * Exception type reporting update-check failures with the underlying cause attached.
 */
using System;

namespace RenvoTro.Update
{
    public class SellarioUpdateException : Exception
    {
        public SellarioUpdateException(string message, Exception innerException) : base(message, innerException) { }
    }
}
