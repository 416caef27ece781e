[assembly: System.Runtime.CompilerServices.InternalsVisibleTo("BraviVel.Tests")]
