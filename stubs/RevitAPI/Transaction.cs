// Stand-in for Revit's Transaction: the stand-in document applies each change at once, so a
// transaction only keeps its name and status.
using System;

namespace Autodesk.Revit.DB
{
    // 0: a transaction not started
    public enum TransactionStatus { Started = 1, Committed, RolledBack }

    public class Transaction : IDisposable
    {
        public Transaction(Document document) { Document = document; }

        public Document Document { get; }
        public string Name { get; private set; }
        public TransactionStatus Status { get; private set; }

        public void SetName(string name) => Name = name;
        public TransactionStatus Start() => Status = TransactionStatus.Started;
        public TransactionStatus Commit() => Status = TransactionStatus.Committed;
        public TransactionStatus RollBack() => Status = TransactionStatus.RolledBack;
        public TransactionStatus GetStatus() => Status;
        public void Dispose() { }
    }
}
