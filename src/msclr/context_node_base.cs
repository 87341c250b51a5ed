namespace msclr {
namespace interop {
   internal class context_node_base
   {
      public context_node_base()
      {
      }

      /// <summary>
      /// Shared by every instance; it starts as true.
      /// </summary>
      public static bool _Needs_Context = true;
   }

} // end of namespace interop
} // end of namespace msclr
