/// <summary>
/// Fixed-capacity ring-buffer queue. Push writes at _end, while Pop and Peek read at _begin, and
/// both wrap modulo the capacity. Because _begin equals _end both when empty and when full, _count
/// tells the two apart. Logical index 0 is the oldest item. A default-constructed buffer has no
/// array until Create is called.
/// </summary>
public class CircleBuffer<T> where T : class
{
    private T[] _buffer;
    private int _begin;
    private int _end;
    private int _count;

    /// <summary>
    /// Cursor for Use, cycling over logical indexes independently of the queue pointers.
    /// </summary>
    private int _useIndex;


    public CircleBuffer() { }
    public CircleBuffer(int capacity)
    {
        Create(capacity);
    }

    public int Capacity
    {
        get { return _buffer.Length; }
    }

    public int Count
    {
        get { return _count; }
    }

    public bool Empty
    {
        get { return _count == 0; }
    }

    public bool Full
    {
        get { return _count == _buffer.Length; }
    }

    public T this[int index]
    {
        get
        {
            // Reads past Count return null and writes past it are ignored. Index 0 maps to
            // _buffer[_begin], so with capacity 4 and _begin 3, index 2 reads _buffer[1].
            if (index >= Count)
                return null;

            index = (index + _begin) % Capacity;
            return _buffer[index];
        }
        set
        {
            if (index >= Count)
                return;

            index = (index + _begin) % Capacity;
            _buffer[index] = value;
        }
    }



    public void Create(int capacity)
    {
        _buffer = new T[capacity];
        _begin = 0;
        _end = 0;
        _count = 0;

        _useIndex = 0;
    }

    /// <summary>
    /// Adopts the given array as a full buffer, and Count equals its length even if some slots are
    /// null.
    /// </summary>
    public void Create(T[] buffer)
    {
        _buffer = buffer;
        _begin = 0;
        _end = 0;
        _count = buffer.Length;

        _useIndex = 0;
    }

    public void Destroy()
    {
        _buffer = null;
        _begin = 0;
        _end = 0;
        _count = 0;

        _useIndex = 0;
    }


    /// <summary>
    /// Only grows: a capacity not above Count does nothing. Items are copied oldest-first into
    /// slots 0 to Count - 1, so _begin resets to 0 and _end becomes Count.
    /// </summary>
    public void Resize(int capacity)
    {
        if (capacity <= Count)
            return;

        T[] newBuffer = new T[capacity];
        for (int i = 0; i < Count; ++i)
            newBuffer[i] = this[i];

        _buffer = newBuffer;
        _begin = 0;
        _end = _count % capacity;

        _useIndex = 0;
    }

    public void Clear()
    {
        _begin = 0;
        _end = 0;
        _count = 0;

        _useIndex = 0;
    }


    public bool Push(T value)
    {
        if (Full)
            return false;

        _buffer[_end] = value;
        _end = (_end + 1) % Capacity;
        _count += 1;

        return true;
    }

    public bool Pop(out T value)
    {
        if (Empty)
        {
            value = null;
            return false;
        }

        value = _buffer[_begin];
        _begin = (_begin + 1) % Capacity;
        _count -= 1;

        return true;
    }

    public void Pop()
    {
        if (Empty)
            return;

        _begin = (_begin + 1) % Capacity;
        _count -= 1;
    }

    public bool Peek(out T value)
    {
        if (Empty)
        {
            value = null;
            return false;
        }

        value = _buffer[_begin];
        return true;
    }

    public bool Last(out T value)
    {
        if (Empty)
        {
            value = null;
            return false;
        }
        value = this[_count - 1];
        return true;
    }

    /// <summary>
    /// Returns the item at the cursor and advances it modulo Capacity; a cursor at or past Count
    /// returns null.
    /// </summary>
    public T Use()
    {
        int useIndex = _useIndex;
        _useIndex = (_useIndex + 1) % Capacity;
        return this[useIndex];
    }
}
