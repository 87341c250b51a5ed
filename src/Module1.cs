/*
 * Provides the low-level pointer helpers that managed code uses on native container, allocator and
 * handle memory. Many helpers treat the first 8 bytes of the object they are given as a 64-bit
 * address. Iterators, links, wrappers and guards are set up by storing a node or target address in
 * that slot. They are compared by comparing those addresses, and dereferenced by adding a fixed
 * offset: 32 for list nodes, 16 for shared holders and elements. The allocation helpers turn an
 * element count into a byte size, reject counts whose size would overflow 64 bits, and switch from
 * @new to a large-block path at 4096 bytes. A separate group keeps managed objects reachable from
 * native memory through GCHandle values held in a slot; each slot must be allocated before it is
 * read and freed once.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Security;

internal unsafe partial class Module1
{
    /// <summary>
    /// Imported native release routine taking a pointer and a byte count. The free helpers below
    /// pass the per-object size that the matching allocator multiplies by: 32 for node storage and
    /// 24 for allocator nodes.
    /// </summary>
    [DllImport("api-ms-win-crt-heap-l1-1-0.dll", CallingConvention = CallingConvention.Cdecl,
        ExactSpelling = true)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    internal static extern void delete(void* p0, ulong p1);

    /// <summary>
    /// Imported native routine taking a 64-bit value and returning a 32-bit result; GetLog2Ceiling
    /// is its only caller here.
    /// </summary>
    [DllImport("api-ms-win-crt-convert-l1-1-0.dll", CallingConvention = CallingConvention.Cdecl,
        ExactSpelling = true)]
    [SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    internal static extern uint jxd(ulong p0);

    /// <summary>
    /// Two iterators differ only when the node addresses in their first 8 bytes differ. The list
    /// argument given at initialization is never stored, so it cannot take part in the comparison.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool IsIteratorNotEqual(std.IteratorBase* self, std.IteratorBase* _Right)
    {
        return *(long*)self != *(long*)_Right;
    }

    /// <summary>
    /// Passes the iterator to hwb viewed as an iterator wrapper, then returns the same pointer so
    /// the call can be chained.
    /// </summary>
    internal static std.IteratorBase* ReleaseIterator(std.IteratorBase* self)
    {
        hwb((std.IteratorWrapper*)self);
        return self;
    }

    /// <summary>
    /// The value lives 32 bytes past the node address held in the iterator; a node at 0x1000 yields
    /// 0x1020. A zeroed iterator yields address 32 rather than null, so the iterator must point at
    /// a real node.
    /// </summary>
    internal static std.ValuePointer* GetNodeValueRef(std.IteratorBase* self)
    {
        return (std.ValuePointer*)(*(long*)self + 32);
    }

    /// <summary>
    /// Only the node address is written; the list argument is accepted but not kept, so the link
    /// records no owning list.
    /// </summary>
    internal static std.NodeLink* InitNodeLink(std.NodeLink* self, std.NodeStorage* node, std.ListNodeRef* list)
    {
        *(long*)self = (long)node;
        return self;
    }

    /// <summary>
    /// Uses the same layout as InitNodeLink: the slot receives the node address and the list tag is
    /// dropped. That is why IsIteratorEqual and IsIteratorNotEqual look at this slot alone.
    /// </summary>
    internal static std.IteratorBase* InitIteratorLink(std.IteratorBase* self, std.NodeTag* node, std.ListTag* list)
    {
        *(long*)self = (long)node;
        return self;
    }

    /// <summary>
    /// Returns its argument unchanged; the pointee is neither read nor copied.
    /// </summary>
    internal static ushort* PassThroughUshortPtr(ushort* _Arg)
    {
        return _Arg;
    }

    internal static std.ValuePointer* PassThroughValuePtr(std.ValuePointer* _Val)
    {
        return _Val;
    }

    internal static std.NodeBuffer* InitNodeBuffer(std.NodeBuffer* self, std.NodeStorage* _Pnode, std.ListNodeRef* _Plist)
    {
        *(long*)self = (long)_Pnode;
        return self;
    }

    /// <summary>
    /// Equality of links is equality of the stored node addresses; two links made from the same
    /// node with different lists compare equal.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool IsSameNodeLink(std.NodeLink* self, std.NodeLink* _Right)
    {
        return *(long*)self == *(long*)_Right;
    }

    internal static std.ListNodeRef* CastRawToListRef(std.RawStorage* self)
    {
        return (std.ListNodeRef*)self;
    }

    internal static std.Allocator* CastRawToAllocator(std.RawStorage* self)
    {
        return (std.Allocator*)self;
    }

    internal static std.IteratorWrapper* InitIteratorWrapper(std.IteratorWrapper* self, std.NodeTag* _Pnode, std.ListTag* _Plist)
    {
        *(long*)self = (long)_Pnode;
        return self;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool IsIteratorEqual(std.IteratorBase* self, std.IteratorBase* _Right)
    {
        return *(long*)self == *(long*)_Right;
    }

    /// <summary>
    /// Uses the same arithmetic as GetNodeValueRef (node address plus 32), so both depend on one
    /// node layout and must change together.
    /// </summary>
    internal static std.ValuePointer* GetIteratorValueAddress(std.IteratorBase* self)
    {
        return (std.ValuePointer*)(*(long*)self + 32);
    }

    internal static std.ListTag* CastContainerToHeader(std.ContainerBase* self)
    {
        return (std.ListTag*)self;
    }

    internal static ushort* ForwardUshortPtr(ushort* _Arg)
    {
        return _Arg;
    }

    internal static std.NodeLink* ForwardNodeLink(std.NodeLink* _Arg)
    {
        return _Arg;
    }

    /// <summary>
    /// Releases the block as a single 32-byte node; the allocator argument is not read.
    /// </summary>
    internal static void FreeNodeStorage(std.Allocator* _Al, std.NodeStorage* _Ptr)
    {
        delete(_Ptr, 32ul);
    }

    /// <summary>
    /// Hashes the int key through HashKey without consulting the comparator. GetKeyHashValue and
    /// GetKeyHashSnapshot therefore return the same result for the same key.
    /// </summary>
    internal static ulong GetKeyHash(std.KeyCompare* self, int* _Keyval)
    {
        return HashKey(_Keyval);
    }

    /// <summary>
    /// Stores the address of the key, not its value, so the key variable must stay alive and
    /// unchanged while the iterator is in use.
    /// </summary>
    internal static std.KeyIterator* InitKeyIterator(std.KeyIterator* self, int* key)
    {
        *(long*)self = (nint)key;
        return self;
    }

    internal static int* CastIntValuePtr(std.IntValue* _Val)
    {
        return (int*)_Val;
    }

    internal static ulong* CastValueToUlongPtr(std.ValuePointer* _Val)
    {
        return (ulong*)_Val;
    }

    internal static std.IteratorBase* ForwardIteratorRef(std.IteratorBase* _Arg)
    {
        return _Arg;
    }

    internal static std.ValuePointer* ForwardValuePtr(std.ValuePointer* _Val)
    {
        return _Val;
    }

    internal static std.ListNodeRef* ForwardListNodeRef(std.ListNodeRef* _Val)
    {
        return _Val;
    }

    internal static std.ListTag* ForwardListTag(std.ListTag* _Val)
    {
        return _Val;
    }

    /// <summary>
    /// Reinterprets the proxy as a vector base and hands it to hyu; no state of the proxy itself is
    /// touched here.
    /// </summary>
    internal static void ClearVectorProxy(std.VectorProxy* self)
    {
        hyu((std.VectorBase*)self);
    }

    /// <summary>
    /// Reinterprets the proxy as a map base and hands it to hyx.
    /// </summary>
    internal static void ClearMapProxy(std.MapProxy* self)
    {
        hyx((std.MapBase*)self);
    }

    internal static ushort* ForwardShortPtr(ushort* _Val)
    {
        return _Val;
    }

    internal static std.Allocator* CastAllocatorRefToNodeAllocator(std.AllocatorRef* self)
    {
        return (std.Allocator*)self;
    }

    /// <summary>
    /// Calls hys with this storage viewed as an allocator, then writes the returned pointer into
    /// the first 8 bytes of the same storage, overwriting what was there.
    /// </summary>
    internal static void SetRawStorageHead(std.RawStorage* self)
    {
        *(long*)self = (long)hys((std.Allocator*)self);
    }

    internal static std.AllocatorTraits* CastElementTraits(std.ElementTraits* self)
    {
        return (std.AllocatorTraits*)self;
    }

    internal static std.ComparatorHolder* CastContainerToIterator(std.ContainerBase* self)
    {
        return (std.ComparatorHolder*)self;
    }

    /// <summary>
    /// Reads both operands as 64-bit values and compares them unsigned, so a value with the top bit
    /// set ranks above small ones: 0x8000000000000000 is not less than 1.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool IsLessThanUlong(std.ComparatorHolder* self, ulong* _Left, ulong* _Right)
    {
        return (ulong)(*(long*)_Left) < (ulong)(*(long*)_Right);
    }

    /// <summary>
    /// The string proxy also goes to hyx as a map base, so string and map proxies share one
    /// routine.
    /// </summary>
    internal static void ClearStringProxy(std.StringProxy* self)
    {
        hyx((std.MapBase*)self);
    }

    internal static std.NodeStorage** ForwardNodeStoragePtr(std.NodeStorage** _Arg)
    {
        return _Arg;
    }

    internal static ushort* ForwardCharPtr(ushort* _Val)
    {
        return _Val;
    }

    /// <summary>
    /// Copies one 16-bit value into _Ptr; the allocator is not read.
    /// </summary>
    internal static void AssignUshortValue(std.Allocator* allocator, ushort* _Ptr, ushort* value)
    {
        *_Ptr = *value;
    }

    internal static void AssignNodeStoragePtr(std.NodeStorage** _Obj, std.NodeStorage** value)
    {
        *(long*)_Obj = *(long*)value;
    }

    internal static std.NodeStorage** ForwardNodeStorageRef(std.NodeStorage** _Arg)
    {
        return _Arg;
    }

    /// <summary>
    /// Exchange: writes *_New_val into *_Val and returns what *_Val held before. With a slot
    /// holding A and a new value B, the slot ends with B and the call returns A. _New_val keeps B
    /// as well, so the pointer is shared, not moved.
    /// </summary>
    internal static std.NodeStorage* SwapNodeStoragePtr(std.NodeStorage** _Val, std.NodeStorage** _New_val)
    {
        void* previous;

        previous = (void*)(*(long*)_Val);
        *(long*)_Val = *(long*)_New_val;
        return (std.NodeStorage*)previous;
    }

    internal static void ReleaseNodeStorage(std.Allocator* _Al, std.NodeStorage* _Ptr)
    {
        delete(_Ptr, 32ul);
    }

    internal static void TouchNodeStorage(std.NodeStorage** _Obj)
    {
    }

    /// <summary>
    /// Keys are equal when the two ints are equal; the comparator object is not read.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool IsKeyEqual(std.KeyCompare* self, int* _Keyval1, int* _Keyval2)
    {
        return *_Keyval1 == *_Keyval2;
    }

    internal static std.NodePointer** ForwardNodePointerRef(std.NodePointer** _Arg)
    {
        return _Arg;
    }

    internal static std.KeyIterator* InitKeyRef(std.KeyIterator* self, int* _This_arg)
    {
        *(long*)self = (nint)_This_arg;
        return self;
    }

    internal static std.IntValue* ForwardIntValuePtr(std.IntValue* _Val)
    {
        return _Val;
    }

    internal static std.KeyIterator* ForwardKeyIterator(std.KeyIterator* _Arg)
    {
        return _Arg;
    }

    internal static std.NodePointer** ForwardNodePointerSlot(std.NodePointer** _Arg)
    {
        return _Arg;
    }

    internal static std.NodeTag** ForwardNodeTagPtr(std.NodeTag** _Arg)
    {
        return _Arg;
    }

    /// <summary>
    /// Same exchange as SwapNodeStoragePtr, but the new value is read through an untyped
    /// pointer-to-pointer.
    /// </summary>
    internal static std.NodePointer* SwapNodePointer(std.NodePointer** _Val, void** _New_val)
    {
        void* previous;

        previous = (void*)(*(long*)_Val);
        *(long*)_Val = *(long*)_New_val;
        return (std.NodePointer*)previous;
    }

    internal static void TouchAllocatorValue(std.AllocatorTraits* allocator, std.IntValue* _Ptr)
    {
    }

    internal static std.NodeStorage* SwapNodeStorage(std.NodeStorage** _Val, void** _New_val)
    {
        void* previous;

        previous = (void*)(*(long*)_Val);
        *(long*)_Val = *(long*)_New_val;
        return (std.NodeStorage*)previous;
    }

    internal static void TouchAllocatorUshort(std.Allocator* allocator, ushort* _Ptr)
    {
    }

    internal static void AssignNodePointer(std.NodePointer** _Obj, std.NodePointer** value)
    {
        *(long*)_Obj = *(long*)value;
    }

    internal static std.ListNodeRef* CastRawToNodeRef(std.RawStorage* self)
    {
        return (std.ListNodeRef*)self;
    }

    internal static std.SizeTraits* CastRawToNodeHeader(std.RawStorage* self)
    {
        return (std.SizeTraits*)self;
    }

    /// <summary>
    /// 576460752303423487 is ulong.MaxValue / 32 rounded down: the largest count whose 32-byte node
    /// size still fits in 64 bits. AllocateNodeStorage checks against the same limit.
    /// </summary>
    internal static ulong GetRawMaxCount(std.RawStorage* self)
    {
        return 576460752303423487ul;
    }

    internal static ushort* ForwardWidePtr(ushort* _Val)
    {
        return _Val;
    }

    internal static std.AllocatorTraits* CastCountTraitsToAllocator(std.CountTraits* self)
    {
        return (std.AllocatorTraits*)self;
    }

    /// <summary>
    /// 768614336404564650 is ulong.MaxValue / 24 rounded down, matching the 24-byte element size
    /// used by AllocateAllocatorNodes and GetAllocationByteSize.
    /// </summary>
    internal static ulong GetElementMaxCount(std.ElementTraits* self)
    {
        return 768614336404564650ul;
    }

    internal static std.FieldTraits* CastFieldBaseToTraits(std.FieldBase* self)
    {
        return (std.FieldTraits*)self;
    }

    /// <summary>
    /// Reads the first four bytes of the holder as a float.
    /// </summary>
    internal static float ReadFloatValue(std.FloatHolder* self)
    {
        return *(float*)self;
    }

    internal static std.ComparatorHolder* CastComparatorTraits(std.ComparatorTraits* self)
    {
        return (std.ComparatorHolder*)self;
    }

    internal static std.NodeStorage** ForwardNodeStorageSlot(std.NodeStorage** _Val)
    {
        return _Val;
    }

    /// <summary>
    /// Stores the argument's address just as InitKeyRef does; the tag only selects this overload
    /// and is not read.
    /// </summary>
    internal static std.KeyIterator* InitKeyIteratorExact(std.KeyIterator* self, global::std._Exact_args_t tag, int* _This_arg)
    {
        *(long*)self = (nint)_This_arg;
        return self;
    }

    internal static void AssignNodeStorageSlot(std.NodeStorage** _Obj, std.NodeStorage** value)
    {
        *(long*)_Obj = *(long*)value;
    }

    internal static std.NodePointer** ForwardNodePointerTarget(std.NodePointer** _Val)
    {
        return _Val;
    }

    internal static std.NodePointer** ForwardNodePointerSource(std.NodePointer** _Arg)
    {
        return _Arg;
    }

    internal static std.ListNodeRef* ForwardListNodeTarget(std.ListNodeRef* _Val)
    {
        return _Val;
    }

    internal static std.SizeTraits* CastSizeBaseToNodeBase(std.SizeBase* self)
    {
        return (std.SizeTraits*)self;
    }

    internal static ulong GetAllocatorMaxCount(std.Allocator* allocator)
    {
        return 576460752303423487ul;
    }

    /// <summary>
    /// Allocates storage for _Count nodes of 32 bytes each and returns it as node storage.
    /// </summary>
    internal static std.NodeStorage* AllocateNodeStorage(std.Allocator* self, ulong _Count)
    {
        // Counts above ulong.MaxValue / 32 are passed to ThrowBadArrayNewLength, because _Count *
        // 32 would wrap around otherwise.
        if (_Count > 576460752303423487ul)
            ThrowBadArrayNewLength();
        var size = _Count * 32;
        void* block;
        // The byte size picks the path. Zero nodes return null without allocating. Two nodes (64
        // bytes) use @new. 128 nodes (4096 bytes) reach the 0x1000 threshold and use
        // AllocateLargeBlock.
        if (size == 0)
            block = null;
        else if (size >= 0x1000)
            block = AllocateLargeBlock(size);
        else
            block = @new(size);
        return (std.NodeStorage*)block;
    }

    internal static std.Allocator* ForwardAllocator(std.Allocator* self)
    {
        return self;
    }

    internal static std.Allocator* CastRawToAllocatorRef(std.RawStorage* self)
    {
        return (std.Allocator*)self;
    }

    /// <summary>
    /// 0x1FFFFFFFFFFFFFFF is ulong.MaxValue / 8 rounded down, the same limit AllocateBufferElements
    /// applies to its 8-byte elements.
    /// </summary>
    internal static ulong GetMaxSizeTraits(std.MaxSizeTraits* self)
    {
        return 0x1FFFFFFFFFFFFFFF;
    }

    /// <summary>
    /// A guard whose slot holds zero does nothing; otherwise the stored target address goes to ibp.
    /// Storing zero in the slot before release therefore skips the call.
    /// </summary>
    internal static void ReleaseClearGuard(std.FloatHolder._Clear_guard* self)
    {
        var target = (ulong)(*(long*)self);
        if (target != 0) ibp(target);
    }

    /// <summary>
    /// Arms the guard by storing the target address; ReleaseClearGuard later acts on that address
    /// unless it has been zeroed.
    /// </summary>
    internal static std.FloatHolder._Clear_guard* InitClearGuard(std.FloatHolder._Clear_guard* self, std.FloatHolder* _Target_)
    {
        *(long*)self = (nint)_Target_;
        return self;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool IsSharedHolderNotEqual(std.SharedHolder* self, std.SharedHolder* _Right)
    {
        return *(long*)self != *(long*)_Right;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool IsSharedHolderEqual(std.SharedHolder* self, std.SharedHolder* _Right)
    {
        return *(long*)self == *(long*)_Right;
    }

    /// <summary>
    /// The value lies 16 bytes past the node address held in the holder; a node at 0x2000 yields
    /// 0x2010.
    /// </summary>
    internal static std.IntValue* GetSharedHolderValue(std.SharedHolder* self)
    {
        return (std.IntValue*)(*(long*)self + 16);
    }

    /// <summary>
    /// Uses the same +16 offset as GetSharedHolderValue, read from the address stored in the
    /// element pointer.
    /// </summary>
    internal static std.IntValue* GetElementValueRef(std.ElementPointer* self)
    {
        return (std.IntValue*)(*(long*)self + 16);
    }

    internal static ulong GetAllocatorMaxSize(std.AllocatorTraits* allocator)
    {
        return 768614336404564650ul;
    }

    internal static std.NodePointer* AllocateAllocatorNodes(std.AllocatorTraits* self, ulong _Count)
    {
        if (_Count > 768614336404564650ul)
            ThrowBadArrayNewLength();
        var size = _Count * 24;
        void* block;
        if (size == 0)
            block = null;
        else if (size >= 0x1000)
            block = AllocateLargeBlock(size);
        else
            block = @new(size);
        return (std.NodePointer*)block;
    }

    internal static std.AllocatorTraits* CastElementTraitsToAllocator(std.ElementTraits* self)
    {
        return (std.AllocatorTraits*)self;
    }

    internal static std.OrderedTraits* CastOrderedBase(std.OrderedBase* self)
    {
        return (std.OrderedTraits*)self;
    }

    internal static float* CastFloatHolderPtr(std.FloatHolder* self)
    {
        return (float*)self;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool IsIntEqual(std.OrderedTraits* self, int* _Left, int* _Right)
    {
        return *_Left == *_Right;
    }

    internal static std.IntIterator* InitIntIterator(std.IntIterator* self, int* _Arg)
    {
        *(long*)self = (nint)_Arg;
        return self;
    }

    /// <summary>
    /// Returns the int address stored by InitKeyIterator, InitKeyRef or InitKeyIteratorExact.
    /// </summary>
    internal static int* GetKeyIteratorValue(std.KeyIterator* _Tuple)
    {
        return (int*)(*(long*)_Tuple);
    }

    internal static std.NodeStorage** ForwardNodeStorageTarget(std.NodeStorage** _Arg)
    {
        return _Arg;
    }

    internal static void TouchElementRange(std.ElementPointer* _First, std.ElementPointer* _Last)
    {
    }

    internal static std.ElementPointer* GetElementPointerValue(std.ElementPointer** _It)
    {
        return (std.ElementPointer*)(*(long*)_It);
    }

    /// <summary>
    /// Applies the overflow check of AllocateAllocatorNodes without allocating; a count of 3 gives
    /// 72 bytes.
    /// </summary>
    internal static ulong GetAllocationByteSize(ulong _Count)
    {
        if (_Count > 768614336404564650ul)
            ThrowBadArrayNewLength();
        return _Count * 24;
    }

    internal static std.Allocator* CastAllocatorRefToAllocator(std.AllocatorRef* self)
    {
        return (std.Allocator*)self;
    }

    internal static std.BufferAllocator* CastBufferTraitsToAllocator(std.BufferTraits* self)
    {
        return (std.BufferAllocator*)self;
    }

    internal static std.BufferAllocator* CastBufferTraitsToBuffer(std.BufferTraits* self)
    {
        return (std.BufferAllocator*)self;
    }

    internal static ulong GetBufferMaxCount(std.BufferAllocator* allocator)
    {
        return 0x1FFFFFFFFFFFFFFF;
    }

    internal static std.ElementPointer* AllocateBufferElements(std.BufferAllocator* self, ulong _Count)
    {
        if (_Count > 0x1FFFFFFFFFFFFFFF)
            ThrowBadArrayNewLength();
        var size = _Count * 8;
        void* block;
        if (size == 0)
            block = null;
        else if (size >= 0x1000)
            block = AllocateLargeBlock(size);
        else
            block = @new(size);
        return (std.ElementPointer*)block;
    }

    internal static std.AllocatorTraits* CastCountTraitsToAllocatorRef(std.CountTraits* self)
    {
        return (std.AllocatorTraits*)self;
    }

    /// <summary>
    /// Copies the first 8 bytes of the traits object into target and returns target, so the result
    /// can be used directly.
    /// </summary>
    internal static std.ElementPointer* CopyElementTraitsValue(std.ElementTraits* self, std.ElementPointer* target)
    {
        *(long*)target = *(long*)self;
        return target;
    }

    internal static float* CastKeyCompareToFloat(std.KeyCompare* self)
    {
        return (float*)self;
    }

    /// <summary>
    /// Keeps only the node address; the tag is not stored.
    /// </summary>
    internal static std.ElementPointer* InitElementPointer(std.ElementPointer* self, std.NodePointer* node, std.NodeAllocTag* tag)
    {
        *(long*)self = (long)node;
        return self;
    }

    internal static std.KeyIterator* ForwardKeyIteratorRef(std.KeyIterator* _Arg)
    {
        return _Arg;
    }

    internal static void TouchElementPointerRange(std.ElementPointer** _First, std.ElementPointer** _Last)
    {
    }

    internal static void ReleaseGuardNoOp(std.GuardMarker* self)
    {
    }

    /// <summary>
    /// Stores the node address that GetSharedHolderValue later offsets by 16; the tag argument is
    /// not kept.
    /// </summary>
    internal static std.SharedHolder* InitSharedHolder(std.SharedHolder* self, std.NodePointer* _Pnode, std.NodeAllocTag* _Plist)
    {
        *(long*)self = (long)_Pnode;
        return self;
    }

    internal static std.ElementPointer* ForwardElementPointer(std.ElementPointer* _Arg)
    {
        return _Arg;
    }

    internal static void ReleaseNodeAllocTag(std.NodeAllocTag* self)
    {
    }

    internal static std.ElementPointer* ForwardElementRef(std.ElementPointer* _Val)
    {
        return _Val;
    }

    /// <summary>
    /// Frees one 24-byte node, matching the per-element size of AllocateAllocatorNodes; the
    /// allocator argument is not read.
    /// </summary>
    internal static void FreeAllocatorNode(std.AllocatorTraits* _Al, std.NodePointer* _Ptr)
    {
        delete(_Ptr, 24ul);
    }

    /// <summary>
    /// Identical to FreeAllocatorNode: the same pointer and the same 24-byte size go to delete.
    /// </summary>
    internal static void FreeAllocatorNodeCopy(std.AllocatorTraits* _Al, std.NodePointer* _Ptr)
    {
        delete(_Ptr, 24ul);
    }

    internal static void TouchNodePointer(std.NodePointer** _Obj)
    {
    }

    /// <summary>
    /// Passes _Value - 1 to jxd and adds one to the result. Zero is not special-cased: 0 - 1 wraps
    /// to ulong.MaxValue before the call.
    /// </summary>
    internal static uint GetLog2Ceiling(ulong _Value)
    {
        return jxd(_Value - 1) + 1;
    }

    internal static std.SizeTraits* ForwardSizeTraits(std.SizeTraits* _Arg)
    {
        return _Arg;
    }

    internal static ulong GetKeyHashValue(int* _Keyval)
    {
        return HashKey(_Keyval);
    }

    internal static ulong GetKeyHashSnapshot(int* _Keyval)
    {
        return HashKey(_Keyval);
    }

    /// <summary>
    /// Both 16-bit values are widened to uint before comparing, so the comparison is unsigned.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool IsUshortLess(std.SizeTraits* self, ushort* _Left, ushort* _Right)
    {
        return (uint)(*_Left) < (uint)(*_Right);
    }

    internal static int* ForwardIntPtr(int* _Arg)
    {
        return _Arg;
    }

    internal static bool* ForwardBoolPtr(bool* _Arg)
    {
        return _Arg;
    }

    internal static int* ForwardIntRef(int* _Arg)
    {
        return _Arg;
    }

    /// <summary>
    /// Counterpart to PlacementNew: that helper allocates nothing, so there is nothing to release
    /// here.
    /// </summary>
    internal static void delete(void* pointer, void* place, aw.__clr_placement_new_t tag)
    {
    }

    /// <summary>
    /// Returns _Where without allocating; size is not checked, so the memory at _Where must already
    /// be large enough.
    /// </summary>
    internal static void* PlacementNew(ulong size, void* _Where, aw.__clr_placement_new_t tag)
    {
        return _Where;
    }

    /// <summary>
    /// Hands the list to igs viewed as an image allocator, the same routine that
    /// DestroyImageAllocator uses.
    /// </summary>
    internal static void DestroyImageList(std.ImageList* self)
    {
        igs((std.ImageAllocator*)self);
    }

    /// <summary>
    /// Stores the address of the ImageSize, so the wrapper reflects later changes made to that
    /// variable.
    /// </summary>
    internal static OgreBindingCLI.cq.__l3.ImageSizeWrapper* InitImageSizeWrapper(OgreBindingCLI.cq.__l3.ImageSizeWrapper* self,
        OgreBindingCLI.ImageSize* value)
    {
        *(long*)self = (nint)value;
        return self;
    }

    internal static OgreBindingCLI.co.__l3.PixelFormatWrapper* InitPixelFormatWrapper(OgreBindingCLI.co.__l3.PixelFormatWrapper* self,
        Ogre.PixelFormat* value)
    {
        *(long*)self = (nint)value;
        return self;
    }

    internal static OgreBindingCLI.cp.__l3.UintWrapper* InitUintWrapper(OgreBindingCLI.cp.__l3.UintWrapper* self,
        uint* value)
    {
        *(long*)self = (nint)value;
        return self;
    }

    /// <summary>
    /// The size, format and uint wrappers store the address they are given. This one instead stores
    /// the Texture pointer read through value, so later changes to the variable at value do not
    /// affect the wrapper.
    /// </summary>
    internal static OgreBindingCLI.cs.__l3.TextureWrapper* InitTextureWrapper(OgreBindingCLI.cs.__l3.TextureWrapper* self,
        Ogre.Texture** value)
    {
        *(long*)self = (nint)(*(long*)value);
        return self;
    }

    /// <summary>
    /// Like InitTextureWrapper, it copies the Texture pointer itself out of value rather than
    /// keeping value's address.
    /// </summary>
    internal static OgreBindingCLI.cr.__l8.TextureListWrapper* InitTextureListWrapper(OgreBindingCLI.cr.__l8.TextureListWrapper* self,
        Ogre.Texture** value)
    {
        *(long*)self = (nint)(*(long*)value);
        return self;
    }

    /// <summary>
    /// The resource pointer is reinterpreted as a texture with no check, so the resource passed
    /// here must actually be one before it goes to iee.
    /// </summary>
    internal static void LoadTextureResource(OgreBindingCLI.DynamicTextureLoader* self, Ogre.Resource* resource)
    {
        iee(self, (Ogre.Texture*)resource);
    }

    internal static sbyte* GetStringIteratorValue(std.StringIterator* _It)
    {
        return (sbyte*)(*(long*)_It);
    }

    /// <summary>
    /// Subtracts the two stored addresses. Since elements are single bytes, the byte gap equals the
    /// element count; the result is negative when _Last lies before _First.
    /// </summary>
    internal static long GetStringDistance(sbyte** _First, sbyte** _Last)
    {
        return *(long*)_Last - *(long*)_First;
    }

    internal static sbyte* OffsetStringIterator(std.StringIterator* _It, long _Off)
    {
        return (sbyte*)(*(long*)_It);
    }

    /// <summary>
    /// Passes the base, viewed as a handle base, together with the stream pointer to ifx, then
    /// returns the base for chaining.
    /// </summary>
    internal static Ogre.FileStreamBase* InitFileStreamBase(Ogre.FileStreamBase* self, Ogre.FileHandleDataStream* ptr)
    {
        ifx((std.HandleBase*)self, ptr);
        return self;
    }

    /// <summary>
    /// Returns the pointer to the smaller int; on a tie _Left wins. With 3 and 3 it returns _Left;
    /// with 5 and 2 it returns _Right.
    /// </summary>
    internal static int* MinIntPtr(int* _Left, int* _Right)
    {
        if (*_Right >= *_Left)
            return _Left;
        return _Right;
    }

    internal static void DestroyImageAllocator(std.ImageAllocator* self)
    {
        igs(self);
    }

    /// <summary>
    /// Turns the stored GCHandle back into the delegate. After FreeBitmapActionHandle has zeroed
    /// the slot, GCHandle.FromIntPtr throws InvalidOperationException, so reads must happen before
    /// the free.
    /// </summary>
    [SecuritySafeCritical]
    internal static Action<Bitmap> GetBitmapActionFromHandle(BitmapActionHandle* self)
    {
        var intPtr = new IntPtr(*(long*)self);
        return (Action<Bitmap>)GCHandle.FromIntPtr(intPtr).Target;
    }

    /// <summary>
    /// Frees the handle so the delegate can be collected, then zeroes the slot. Any later read or
    /// second free fails in FromIntPtr rather than reusing a released handle.
    /// </summary>
    [DebuggerStepThrough]
    [SecurityCritical]
    internal static void FreeBitmapActionHandle(BitmapActionHandle* self)
    {
        var intPtr = new IntPtr(*(long*)self);
        GCHandle.FromIntPtr(intPtr).Free();
        *(long*)self = 0;
    }

    /// <summary>
    /// GCHandle.Alloc with the default Normal type keeps t reachable from native memory without
    /// pinning it. The slot is overwritten, so a handle already stored there must be freed first or
    /// it stays allocated.
    /// </summary>
    internal static BitmapActionHandle* AllocateBitmapActionHandle(BitmapActionHandle* self, Action<Bitmap> t)
    {
        var handle = (nint)GCHandle.Alloc(t);
        *(long*)self = (long)handle;
        return self;
    }

    /// <summary>
    /// Casts the handle target back to the texture source array; it fails on a zeroed slot just
    /// like the bitmap variant.
    /// </summary>
    [SecuritySafeCritical]
    internal static global::SimioTypes.ITextureSource[] GetTextureSourcesFromHandle(TextureSourcesHandle* self)
    {
        var intPtr = new IntPtr(*(long*)self);
        return (global::SimioTypes.ITextureSource[])GCHandle.FromIntPtr(intPtr).Target;
    }

    /// <summary>
    /// Returns the same array instance as GetTextureSourcesFromHandle; no copy is made, so element
    /// changes are visible through both.
    /// </summary>
    [SecuritySafeCritical]
    internal static global::SimioTypes.ITextureSource[] GetTextureSourcesCopy(TextureSourcesHandle* self)
    {
        var intPtr = new IntPtr(*(long*)self);
        return (global::SimioTypes.ITextureSource[])GCHandle.FromIntPtr(intPtr).Target;
    }

    /// <summary>
    /// Frees the array's handle and zeroes the slot, following the same rules as
    /// FreeBitmapActionHandle.
    /// </summary>
    [DebuggerStepThrough]
    [SecurityCritical]
    internal static void FreeTextureSourcesHandle(TextureSourcesHandle* self)
    {
        var intPtr = new IntPtr(*(long*)self);
        GCHandle.FromIntPtr(intPtr).Free();
        *(long*)self = 0;
    }

    /// <summary>
    /// Pairs with FreeTextureSourcesHandle; each allocation needs exactly one free.
    /// </summary>
    internal static TextureSourcesHandle* AllocateTextureSourcesHandle(TextureSourcesHandle* self, global::SimioTypes.ITextureSource[] t)
    {
        var handle = (nint)GCHandle.Alloc(t);
        *(long*)self = (long)handle;
        return self;
    }

    /// <summary>
    /// Frees a handle to a single texture source and zeroes the slot; no getter for this slot
    /// appears among these helpers.
    /// </summary>
    [DebuggerStepThrough]
    [SecurityCritical]
    internal static void FreeTextureSourceHandle(TextureSourceHandle* self)
    {
        var intPtr = new IntPtr(*(long*)self);
        GCHandle.FromIntPtr(intPtr).Free();
        *(long*)self = 0;
    }

    /// <summary>
    /// Keeps one texture source reachable through a Normal GCHandle stored in the slot, overwriting
    /// any previous value.
    /// </summary>
    internal static TextureSourceHandle* AllocateTextureSourceHandle(TextureSourceHandle* self, global::SimioTypes.ITextureSource t)
    {
        var handle = (nint)GCHandle.Alloc(t);
        *(long*)self = (long)handle;
        return self;
    }

    internal static void AssignImageVector(std.ImageVector* self, Ogre.Image** _Val)
    {
        igo(self, _Val);
    }

    internal static void ClearImageVector(std.ImageVector* self)
    {
        igx(self);
    }

    /// <summary>
    /// Returns the negation of igy on the same two operands.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool IsTkNotEqual(Ogre.tk* self, Ogre.tk* v)
    {
        return !igy(self, v);
    }

    /// <summary>
    /// Stores the pointer returned by msz (given the block as a stream) into result's slot and
    /// returns result.
    /// </summary>
    internal static std.StringIterator* GetStreamStringIterator(std.NativeBlock* self, std.StringIterator* result)
    {
        *(long*)result = (long)msz((std.StreamImpl*)self);
        return result;
    }

    /// <summary>
    /// Keeps only the character address; the container argument is not stored.
    /// </summary>
    internal static std.StringIterator* InitStringIterator(std.StringIterator* self, sbyte* text, std._Container_base0* container)
    {
        *(long*)self = (long)text;
        return self;
    }

    internal static void TouchStringRange(std.StringIterator* _First, std.StringIterator* _Last)
    {
    }

    /// <summary>
    /// Copies the raw character pointer into the iterator's slot, replacing its previous position.
    /// </summary>
    internal static void AssignStringIterator(std.StringIterator* _It, sbyte** _UIt)
    {
        *(long*)_It = *(long*)_UIt;
    }

    internal static OgreBindingCLI.cq.__l3.ImageSizeWrapper* ForwardImageSizeWrapper(OgreBindingCLI.cq.__l3.ImageSizeWrapper* _Arg)
    {
        return _Arg;
    }

    internal static OgreBindingCLI.co.__l3.PixelFormatWrapper* ForwardPixelFormatWrapper(OgreBindingCLI.co.__l3.PixelFormatWrapper* _Arg)
    {
        return _Arg;
    }

    internal static OgreBindingCLI.cp.__l3.UintWrapper* ForwardUintWrapper(OgreBindingCLI.cp.__l3.UintWrapper* _Arg)
    {
        return _Arg;
    }

    internal static OgreBindingCLI.cs.__l3.TextureWrapper* ForwardTextureWrapper(OgreBindingCLI.cs.__l3.TextureWrapper* _Arg)
    {
        return _Arg;
    }

    internal static OgreBindingCLI.cr.__l8.TextureListWrapper* ForwardTextureListWrapper(OgreBindingCLI.cr.__l8.TextureListWrapper* _Arg)
    {
        return _Arg;
    }

    internal static OgreBindingCLI.cr.__l15.ImageListWrapper* ForwardImageListWrapper(OgreBindingCLI.cr.__l15.ImageListWrapper* _Arg)
    {
        return _Arg;
    }

    internal static Ogre.Image* ForwardImage(Ogre.Image* _Arg)
    {
        return _Arg;
    }

    internal static std.ImageList* ForwardImageList(std.ImageList* _Arg)
    {
        return _Arg;
    }

    internal static Ogre.Image** ForwardImagePtr(Ogre.Image** _Arg)
    {
        return _Arg;
    }

    internal static sbyte* ForwardSbytePtr(sbyte* _Ptr)
    {
        return _Ptr;
    }

    internal static void TouchStringView(std.StringView* self, long _Off)
    {
    }

    internal static std.StringView* InitStringView(std.StringView* self, sbyte* _Parg, std._Container_base0* _Pstring)
    {
        *(long*)self = (long)_Parg;
        return self;
    }

    internal static sbyte* GetStringIteratorPtr(std.StringIterator* self)
    {
        return (sbyte*)(*(long*)self);
    }

    /// <summary>
    /// Returns true for any argument, including null, without reading the wrapper; the next five
    /// helpers behave the same for their wrapper types.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool AlwaysValidImageSize(OgreBindingCLI.cq.__l3.ImageSizeWrapper* _Arg)
    {
        return true;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool AlwaysValidPixelFormat(OgreBindingCLI.co.__l3.PixelFormatWrapper* _Arg)
    {
        return true;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool AlwaysValidUint(OgreBindingCLI.cp.__l3.UintWrapper* _Arg)
    {
        return true;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool AlwaysValidTexture(OgreBindingCLI.cs.__l3.TextureWrapper* _Arg)
    {
        return true;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool AlwaysValidTextureList(OgreBindingCLI.cr.__l8.TextureListWrapper* _Arg)
    {
        return true;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool AlwaysValidImageList(OgreBindingCLI.cr.__l15.ImageListWrapper* _Arg)
    {
        return true;
    }

    internal static Ogre.Image** ForwardImageSlot(Ogre.Image** _Arg)
    {
        return _Arg;
    }

    internal static void TouchImageRange(Ogre.Image** _First, Ogre.Image** _Last, std.ImageAllocatorBase* _Al)
    {
    }

    internal static sbyte* ForwardCharBuffer(sbyte* _Ptr)
    {
        return _Ptr;
    }

    /// <summary>
    /// Releases the 24-byte header only when _Dealloc is true; with false nothing happens.
    /// </summary>
    internal static void FreeListHeader(std.ListHeader* self, [MarshalAs(UnmanagedType.U1)] bool _Dealloc)
    {
        if (_Dealloc)
        {
            delete(self, 24ul);
        }
    }

    /// <summary>
    /// The same conditional release with a 16-byte size; the four guard helpers that follow repeat
    /// it for their own types.
    /// </summary>
    internal static void FreeGuardBlock(std.GuardBlock* self, [MarshalAs(UnmanagedType.U1)] bool _Dealloc)
    {
        if (_Dealloc)
        {
            delete(self, 16ul);
        }
    }

    internal static void FreeGuardRecord(std.GuardRecord* self, [MarshalAs(UnmanagedType.U1)] bool _Dealloc)
    {
        if (_Dealloc)
        {
            delete(self, 16ul);
        }
    }

    internal static void FreeGuardSlot(std.GuardSlot* self, [MarshalAs(UnmanagedType.U1)] bool _Dealloc)
    {
        if (_Dealloc)
        {
            delete(self, 16ul);
        }
    }

    internal static void FreeGuardNode(std.GuardNode* self, [MarshalAs(UnmanagedType.U1)] bool _Dealloc)
    {
        if (_Dealloc)
        {
            delete(self, 16ul);
        }
    }

    internal static void FreeGuardEntry(std.GuardEntry* self, [MarshalAs(UnmanagedType.U1)] bool _Dealloc)
    {
        if (_Dealloc)
        {
            delete(self, 16ul);
        }
    }

    /// <summary>
    /// Stores the stream pointer as the holder's only field.
    /// </summary>
    internal static std.ImagePointerHolder* InitImagePointerHolder(std.ImagePointerHolder* self, Ogre.FileHandleDataStream* _Ptr_)
    {
        *(long*)self = (long)_Ptr_;
        return self;
    }

    internal static std.ImageAllocatorBase* CastImageVectorToAllocator(std.ImageVector* self)
    {
        return (std.ImageAllocatorBase*)self;
    }

    internal static std.ImageAllocatorBase* ForwardImageAllocator(std.ImageAllocatorBase* self)
    {
        return self;
    }

    internal static void InitStringViewPtr(std.StringView* self, sbyte* _It)
    {
        *(long*)self = (long)_It;
    }

    internal static std.Tag* ForwardTag(std.Tag* self)
    {
        return self;
    }

    internal static void TouchImageTag(std.ImageTag* self)
    {
    }

    internal static void AssignImagePtr(Ogre.Image** _Obj, Ogre.Image** value)
    {
        *(long*)_Obj = *(long*)value;
    }

    /// <summary>
    /// Reads the count through the pointer and passes the value, with the allocator, to ilu.
    /// </summary>
    internal static Ogre.Image** AllocateImagePointers(std.ImageAllocatorBase* _Al, ulong* _Count)
    {
        return ilu(_Al, *_Count);
    }

    internal static Ogre.Image** ForwardImagePointer(Ogre.Image** _Ptr)
    {
        return _Ptr;
    }

    internal static void AssignImagePointer(std.ImageAllocatorBase* allocator, Ogre.Image** _Ptr, Ogre.Image** value)
    {
        *(long*)_Ptr = *(long*)value;
    }

    /// <summary>
    /// Reads the image slot address stored at _It.
    /// </summary>
    internal static Ogre.Image** GetImagePointerValue(Ogre.Image*** _It)
    {
        return (Ogre.Image**)(*(long*)_It);
    }

    internal static OgreBindingCLI.cr.__l15.ImageListWrapper* ForwardImageListHandle(OgreBindingCLI.cr.__l15.ImageListWrapper* _Val)
    {
        return _Val;
    }

    /// <summary>
    /// Forwards the image to idy; the texture-list and texture wrappers use idw and idq instead,
    /// although all three take an Image pointer.
    /// </summary>
    internal static void SetImageListItem(OgreBindingCLI.cr.__l15.ImageListWrapper* _Obj, Ogre.Image* _Arg1)
    {
        idy(_Obj, _Arg1);
    }

    internal static OgreBindingCLI.cr.__l15.ImageListWrapper* ForwardImageListRef(OgreBindingCLI.cr.__l15.ImageListWrapper* _Arg)
    {
        return _Arg;
    }

    internal static OgreBindingCLI.cr.__l8.TextureListWrapper* ForwardTextureListRef(OgreBindingCLI.cr.__l8.TextureListWrapper* _Val)
    {
        return _Val;
    }

    internal static void SetTextureListItem(OgreBindingCLI.cr.__l8.TextureListWrapper* _Obj, Ogre.Image* _Arg1)
    {
        idw(_Obj, _Arg1);
    }

    internal static OgreBindingCLI.cr.__l8.TextureListWrapper* ForwardTextureListHandle(OgreBindingCLI.cr.__l8.TextureListWrapper* _Arg)
    {
        return _Arg;
    }

    internal static OgreBindingCLI.cs.__l3.TextureWrapper* ForwardTextureWrapperRef(OgreBindingCLI.cs.__l3.TextureWrapper* _Val)
    {
        return _Val;
    }

    internal static void SetTextureItem(OgreBindingCLI.cs.__l3.TextureWrapper* _Obj, Ogre.Image* _Arg1)
    {
        idq(_Obj, _Arg1);
    }

    internal static OgreBindingCLI.cs.__l3.TextureWrapper* ForwardTextureWrapperHandle(OgreBindingCLI.cs.__l3.TextureWrapper* _Arg)
    {
        return _Arg;
    }

    internal static OgreBindingCLI.cp.__l3.UintWrapper* ForwardUintWrapperRef(OgreBindingCLI.cp.__l3.UintWrapper* _Val)
    {
        return _Val;
    }

    internal static OgreBindingCLI.cp.__l3.UintWrapper* ForwardUintWrapperHandle(OgreBindingCLI.cp.__l3.UintWrapper* _Arg)
    {
        return _Arg;
    }

    internal static OgreBindingCLI.co.__l3.PixelFormatWrapper* ForwardPixelFormatRef(OgreBindingCLI.co.__l3.PixelFormatWrapper* _Val)
    {
        return _Val;
    }

    internal static OgreBindingCLI.co.__l3.PixelFormatWrapper* ForwardPixelFormatHandle(OgreBindingCLI.co.__l3.PixelFormatWrapper* _Arg)
    {
        return _Arg;
    }

    internal static OgreBindingCLI.cq.__l3.ImageSizeWrapper* ForwardImageSizeRef(OgreBindingCLI.cq.__l3.ImageSizeWrapper* _Val)
    {
        return _Val;
    }

    internal static OgreBindingCLI.cq.__l3.ImageSizeWrapper* ForwardImageSizeHandle(OgreBindingCLI.cq.__l3.ImageSizeWrapper* _Arg)
    {
        return _Arg;
    }

    internal static sbyte* ForwardStringPtr(sbyte* _Ptr)
    {
        return _Ptr;
    }

    internal static std.ImageAllocatorBase* CastImageBaseToAllocator(std.ImageBase* self)
    {
        return (std.ImageAllocatorBase*)self;
    }

    /// <summary>
    /// Has no effect; the vector and the range bounds are left as given.
    /// </summary>
    internal static void TouchImageVectorRange(std.ImageVector* self, Ogre.Image** first, Ogre.Image** last)
    {
    }
}
