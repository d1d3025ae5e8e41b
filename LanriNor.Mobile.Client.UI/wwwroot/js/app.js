window.doFormSubmit = id => document.getElementById(id).submit();
window.downloadFileFromStream = async (fileName, streamRef) => {
    const url = URL.createObjectURL(new Blob([await streamRef.arrayBuffer()]));
    const a = document.createElement("a");
    a.href = url;
    a.download = fileName ?? "";
    a.click();
    URL.revokeObjectURL(url);
};
// No 3D renderer ships with the client: the viewer reads the model and says what it got.
window.Wtm3D = {
    createAndInit: id => { const el = document.getElementById(id); if (el) el.textContent = "3D preview is not available."; return !!el; },
    loadFromStream: async (id, fileName, streamRef) => {
        const start = performance.now();
        const bytes = (await streamRef.arrayBuffer()).byteLength;
        const el = document.getElementById(id);
        if (el) el.textContent = `${fileName}: ${Math.round(bytes / 1024)} KB (3D preview is not available).`;
        return { bytes, loadTimeMs: Math.round(performance.now() - start) };
    },
    dispose: id => { const el = document.getElementById(id); if (el) el.textContent = ""; }
};
