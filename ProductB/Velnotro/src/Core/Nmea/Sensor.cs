namespace Velnotro.Core.Nmea;

/// <summary>
/// Thread-safe sensor abstraction for NMEA data updates. Provides lock-protected
/// shared access to a single sensor value, with source tracking, change flagging,
/// and time-based staleness detection.
/// </summary>
/// <typeparam name="T">Value type stored by the sensor (Coordinate, double?, bool, etc.)</typeparam>
public class Sensor<T>
{
    /// <summary>
    /// The current sensor value; the default of T until the first Update().
    /// </summary>
    public T Value { get; private set; }

    /// <summary>
    /// Identifies the source that last updated this sensor, or null if not given or never updated.
    /// </summary>
    public string? Source { get; private set; }

    /// <summary>
    /// Maximum age before the value is considered stale (see IsStale()). Set by Update().
    /// </summary>
    public TimeSpan StaleTimeout { get; private set; }
        
    /// <summary>
    /// UTC timestamp of the last Update() call, or null if never updated.
    /// </summary>
    public DateTimeOffset? LastUpdated { get; private set; }

    /// <summary>
    /// Tracks whether Update() has been called since the last TryGetFreshValue() call.
    /// Set to true by Update() and cleared by TryGetFreshValue().
    /// </summary>
    private bool ValueChanged { get; set; }

    /// <summary>
    /// Thread-safe read of the current sensor value along with its source. Returns true
    /// if Update() has been called since the last call to this method; false otherwise.
    /// </summary>
    /// <param name="value">Current sensor value</param>
    /// <param name="source">Source that last updated this sensor, or null if never updated</param>
    /// <returns>True if the value has been updated since the last TryGetFreshValue() call; false otherwise</returns>
    public bool TryGetFreshValue(out T value, out string? source)
    {
        // Both the read and the clearing of the flag happen under the lock, so only one reader
        // sees a given update as fresh.
        lock(this)
        {
            value = Value;
            var changed = this.ValueChanged;
            this.ValueChanged = false;
            source = Source;
            return changed;
        }
    }

    /// <summary>
    /// Same as the overload above, with the source discarded; it also consumes the changed flag.
    /// </summary>
    public bool TryGetFreshValue(out T value)
    {
        return TryGetFreshValue(out value, out _);
    }

    /// <summary>
    /// Atomically updates the sensor value and timestamp as a single transaction,
    /// preventing readers from seeing a torn state (value set but time not yet updated).
    /// </summary>
    /// <param name="value">New sensor value to store</param>
    /// <param name="source">Source identifier; stored for traceability</param>
    /// <param name="staleTimeSpan">Optional maximum acceptable age before IsStale() returns true; defaults to 5 seconds.</param>
    public void Update(T value, string? source = null, TimeSpan? staleTimeSpan = null)
    {
        lock(this)
        {
            this.Value = value;
            LastUpdated = DateTimeOffset.UtcNow;
            this.Source = source;
            this.ValueChanged = true;
            // Each update replaces the timeout, so a call that omits it falls back to 5 s even if
            // the previous caller set a longer one.
            this.StaleTimeout = staleTimeSpan ?? TimeSpan.FromSeconds(5);
        }
    }

    /// <summary>
    /// Time since the last Update() call, used for staleness detection.
    /// </summary>
    public TimeSpan Age => DateTimeOffset.UtcNow - LastUpdated.GetValueOrDefault();

    /// <summary>
    /// Returns true if this sensor has been stale longer than its StaleTimeout.
    /// </summary>
    public bool IsStale()
    {
        // Age and StaleTimeout are read without the lock, so the pair may come from two different
        // updates.
        return this.Age > this.StaleTimeout;
    }
}
