/*
 * Pairs a requested class name with a Document field the constructor leaves null.
 */
using System;

namespace Scot {
  public class CreateDocumentEventArgs : EventArgs {

    public string ClassName;

    public Document Document;

    public CreateDocumentEventArgs(string className) {
      ClassName = className;
    }
  }
}
